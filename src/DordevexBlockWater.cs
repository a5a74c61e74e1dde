/*
 * Keeps a CharacterController-driven player out of water. It remembers the last grounded position
 * above WaterLevel and snaps back there while the last grounded height is at or below it. Setup
 * waits 3 seconds through vp_Timer. Until then the controller is null and only the height check
 * runs, against the starting height of 5.
 */
using UnityEngine;

public class DordevexBlockWater : MonoBehaviour
{
	private CharacterController characterController;
	private Vector3 previousPos;
	private bool inWater;
	public float WaterLevel = 3.6f;
	private float halfHeight;
	private float height = 5f;

	private void Start()
	{
		vp_Timer.In(3f, new vp_Timer.Callback(this.Init), null);
	}

	private void Init()
	{
		this.previousPos = base.transform.position;
		this.characterController = base.GetComponent<CharacterController>();
		this.halfHeight = this.characterController.height / 2f;
		// The transform sits at the controller's centre, so half its height is added to the level.
		// A height of 2 turns 3.6 into 4.6.
		this.WaterLevel += this.halfHeight;
	}

	private void FixedUpdate()
	{
		if (this.characterController != null && this.characterController.isGrounded)
		{
			this.height = base.transform.position.y;
		}
		if (this.characterController != null && this.characterController.isGrounded && this.height > this.WaterLevel)
		{
			this.previousPos = base.transform.position;
		}
		// height changes only while grounded, so jumping over water does not trigger the snap back
		// until landing.
		if (this.height <= this.WaterLevel)
		{
			this.Underwater();
		}
	}

	private void Underwater()
	{
		base.transform.position = this.previousPos;
	}
}
