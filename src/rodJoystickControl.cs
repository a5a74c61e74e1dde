/*
 * While controlRod is set, each frame eases this object toward a tilt taken from the on-screen rod
 * joystick. It also counts the whole seconds the stick sits exactly centred. Past a random limit
 * it sends Line Snapped once. startRodControl draws that limit from idleTimeMinMax and re-arms the
 * check. stopRodControl stops tracking and zeroes the local rotation. Start needs a
 * DordevexGameGui in the scene to fetch the joystick.
 */
using UnityEngine;
using ControlFreak2;
using Rewired;

public class rodJoystickControl : MonoBehaviour
{
    public float tiltAroundX;
    public float tiltAroundY;
    public float tiltAroundZ;

    public TouchJoystick rightJoystick;

    public float SmoothSpeed = 2.0f;
    public float tiltAngle = 60.0f;
    public bool ReturnToCenter;
    public bool SmoothMove = true;
    public bool controlRod;
    private Rewired.Player rewiredPlayer;
    private CustomController CustController;
    private DordevexGameGui gameGui;

    public float idleTime;
    public float idleTimeBeforeLoseFish = 6f;
    private float heldTime;
    private bool DidSnap;

    public Vector2 idleTimeMinMax = new Vector2(15f, 30f);

    void Start()
    {
        gameGui = FindObjectOfType<DordevexGameGui>();

        rightJoystick = gameGui.RodJoystick.GetComponent<TouchJoystick>();

        rewiredPlayer = ReInput.players.GetPlayer(0);
        CustController = ReInput.controllers.GetCustomController(0);
    }

    void Update()
    {
        if (controlRod)
        {
            tiltAroundX = rightJoystick.GetVector().y * tiltAngle;
            tiltAroundY = rightJoystick.GetVector().x * tiltAngle;
            // Yaw and roll both come from the stick's horizontal axis, with roll inverted, so a
            // sideways push turns and banks the rod together.
            tiltAroundZ = -rightJoystick.GetVector().x * tiltAngle;

            Quaternion target = Quaternion.Euler(tiltAroundX, tiltAroundY, tiltAroundZ);

            // Dampen towards the target rotation
            transform.localRotation = Quaternion.Slerp(transform.localRotation, target,
                     Time.deltaTime * SmoothSpeed);

            // DidSnap stops the counting after a snap, so DoLoseFish fires at most once per
            // startRodControl; any stick movement clears both counters.
            if (tiltAroundX == 0 && tiltAroundY == 0 && tiltAroundZ == 0 && !DidSnap)
            {
                heldTime += Time.deltaTime;
                // heldTime turns frame time into whole idle seconds; with a limit of 20.4, the
                // loss triggers when idleTime reaches 21, because it must exceed the limit.
                if (heldTime >= 1f)
                {
                    idleTime++;
                    heldTime = 0f;
                }


            }
            else
            {
                idleTime = 0f;
                heldTime = 0f;
            }

            if (idleTime > idleTimeBeforeLoseFish)
            {
                DoLoseFish();
            }
        }
    }

    public void startRodControl()
    {
        idleTimeBeforeLoseFish = Random.Range(idleTimeMinMax.x, idleTimeMinMax.y);
        controlRod = true;
        DidSnap = false;
    }

    public void stopRodControl()
    {
        controlRod = false;
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    void DoLoseFish()
    {
        DidSnap = true;
        idleTime = 0f;
        heldTime = 0f;
        Debug.Log("Rod left idle too long, fish escaped!");
        com.ootii.Messages.MessageDispatcher.SendMessage("Line Snapped");
    }
}
