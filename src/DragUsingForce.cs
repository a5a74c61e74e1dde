/*
 * Each physics step pushes one object's Rigidbody toward another object with a constant force of
 * pullSpeedFactor, whatever the distance between them.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("DORDEVEX")]
[HutongGames.PlayMaker.Tooltip("Drag an object towards another object")]
public class DragUsingForce : FsmStateAction
{
    [RequiredField]
    public FsmGameObject objectToBeDragged;

    [RequiredField]
    public FsmGameObject objectToDragTowards;

    public FsmFloat pullSpeedFactor;

    private Vector3 diff;

    public override void OnFixedUpdate()
    {
        diff = objectToDragTowards.Value.transform.position - objectToBeDragged.Value.transform.position;
        // Dividing diff by its length gives a unit direction, so a target 3 or 30 units away gets
        // the same pull; the Rigidbody is looked up on every step.
        objectToBeDragged.Value.GetComponent<Rigidbody>().AddForce(diff / diff.magnitude * pullSpeedFactor.Value, ForceMode.Force);
    }
}
