/*
 * Bends a chain of rod bones toward the fish. Start saves each bone's local rotation. LateUpdate
 * first restores those rotations and then turns each bone part of the way toward the fish,
 * weighted by bendCurve and bendWeight.
 */
using System;
using UnityEngine;

public class FishingRod : MonoBehaviour
{
	[Tooltip("Normalized bending weight curve. bones[0] weight is at time 0, bones[bones.length - 1] weight is at time 1.")]
	public AnimationCurve bendCurve;

	[Range(0f, 1f)]
	[Tooltip("Master weight for bending the rod.")]
	public float bendWeight;

	[Tooltip("Local axis of the bones that is facing in the same direction with the rod.")]
	public Vector3 boneForwardAxis;

	public bool DrawLine;

	[Tooltip("The target.")]
	[Space(10f)]
	public Transform fish;

	[Tooltip("The rod bones.")]
	public Transform[] bones;

	/// <summary>
	/// Index-matched to bones and filled in Start. Restoring these every frame stops the bends from
	/// adding up across frames.
	/// </summary>
	private Quaternion[] defaultLocalRotations = new Quaternion[0];

	private bool canBend
	{
		get
		{
			if (this.fish == null)
			{
				return false;
			}
			if (this.bones.Length == 0)
			{
				return false;
			}
			if (this.bones[this.bones.Length - 1] == null)
			{
				return false;
			}
			return true;
		}
	}

	private void Start()
	{
		this.defaultLocalRotations = new Quaternion[this.bones.Length];
		for (int i = 0; i < this.bones.Length; i++)
		{
			this.defaultLocalRotations[i] = this.bones[i].localRotation;
		}
	}

	private void LateUpdate()
	{
		if (!this.canBend)
		{
			return;
		}
		for (int i = 0; i < this.bones.Length; i++)
		{
			this.bones[i].localRotation = this.defaultLocalRotations[i];
		}
		// Runs from index 0 upward, so each bone's world position and rotation are read after any
		// earlier turns in this loop have applied.
		for (int i = 0; i < this.bones.Length; i++)
		{
			Vector3 toFish = this.fish.position - this.bones[i].position;
			Vector3 boneForward = this.bones[i].transform.rotation * this.boneForwardAxis;
			float angle = Vector3.Angle(boneForward, toFish);
			Vector3 axis = Vector3.Cross(boneForward, toFish);
			// The bone's place along the array, from 0 to 1. With 5 bones, bone 2 gets 0.5.
			float time = (float)i / (float)(this.bones.Length - 1);
			// Turns only part of the way toward the fish. A curve value of 0.4, bendWeight 0.5 and
			// a 30° gap give 6°, about the axis perpendicular to both directions.
			Quaternion bend = Quaternion.AngleAxis(this.bendCurve.Evaluate(time) * this.bendWeight * angle, axis);
			this.bones[i].transform.rotation = bend * this.bones[i].transform.rotation;
		}
	}

	private void OnDrawGizmos()
	{
		if (!this.canBend)
		{
			return;
		}
		if (this.DrawLine)
		{
			Gizmos.DrawLine(this.fish.position, this.bones[this.bones.Length - 1].position);
		}
	}
}
