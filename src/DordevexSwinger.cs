/*
 * Turns an alarm swinger arm toward one of three preset local Euler poses, for no rod, rod set or
 * run, chosen by the public methods. Start selects the no-rod pose. Update then rotates the arm's
 * local rotation toward the current target each frame.
 */
using UnityEngine;
using DG.Tweening;
using com.ootii.Messages;
using PathologicalGames;
using Sirenix.OdinInspector;

public class DordevexSwinger : MonoBehaviour
{
    public GameObject Arm;
    public float speed = .3f;
    public Vector3 NoAlarmPos;
    public Vector3 AlarmSetPos;
    public Vector3 RunPos;
    public float ArmAngle;
    private float CurrentArmAngle;
    private Quaternion _targetRotation = Quaternion.identity;

    public void SetBlendedEulerAngles(Vector3 angles)
    {
        _targetRotation = Quaternion.Euler(angles);
    }

    void Start()
    {
        NoRod();
    }

    void Update()
    {
        // RotateTowards moves at most speed degrees per second, so at the default 0.3 a 90-degree
        // swing takes 300 seconds.
        Arm.transform.localRotation = Quaternion.RotateTowards(Arm.transform.localRotation, _targetRotation, speed * Time.deltaTime);
    }

    public void NoRod()
    {
        SetBlendedEulerAngles(NoAlarmPos);
    }

    public void Rod()
    {
        SetBlendedEulerAngles(AlarmSetPos);
    }

    public void run()
    {
        SetBlendedEulerAngles(RunPos);
    }
}
