/*
 * Spawns a splash prefab where the object drops to the surface height. It marks the object as in
 * the water and hands the label cleanup to vp_Timer. A new splash is allowed only after the object
 * rises to distanceFromSurface.
 */
using System;
using UnityEngine;

public class surfaceSplash : MonoBehaviour
{
	public GameObject splash;

	private Quaternion splashRot = Quaternion.identity;

	/// <summary>
	/// Never assigned here, so the surface is at world height 0.
	/// </summary>
	private float surfaceLevel;

	private float verticalPosition;

	private Vector3 splashPos;

	private bool didSplash;

	private Rigidbody rigidBodyScript;

	private float originalDrag;

	private float originalAngularDrag;

	public bool inWater;

	public float distanceFromSurface = 2f;

	public endRig endRigScript;

	private GameObject distanceLabel;

	private void Start()
	{
		this.rigidBodyScript = base.gameObject.GetComponent<Rigidbody>();
		this.originalDrag = this.rigidBodyScript.drag;
		this.originalAngularDrag = this.rigidBodyScript.angularDrag;
	}

	private void Update()
	{
		this.verticalPosition = base.transform.position.y;
		// didSplash keeps this to one splash per entry into the water, even while the object stays
		// below the surface.
		if (!this.didSplash && this.verticalPosition <= this.surfaceLevel)
		{
			// Takes the splash's x and z from the object, but its height from the surface, so the
			// prefab sits on the water.
			this.splashPos = new Vector3(base.transform.position.x, this.surfaceLevel, base.transform.position.z);
			this.DoSplash();
			this.didSplash = true;
			this.inWater = true;
			vp_Timer.In(2f, new vp_Timer.Callback(this.DestroyDistanceLabel), null);
		}
		if (this.verticalPosition >= this.surfaceLevel)
		{
			this.inWater = false;
		}
		// Re-arming needs a height of distanceFromSurface (2 by default). Bobbing just above the
		// water does not set off a new splash.
		if (this.verticalPosition >= this.distanceFromSurface)
		{
			this.didSplash = false;
		}
	}

	private void DoSplash()
	{
		UnityEngine.Object.Instantiate<GameObject>(this.splash, this.splashPos, this.splashRot);
	}

	private void DestroyDistanceLabel()
	{
		// The label is read from endRigScript when the callback fires, not when the splash
		// happens.
		this.distanceLabel = this.endRigScript.distanceLabelObject;
		if (this.distanceLabel != null)
		{
			UnityEngine.Object.Destroy(this.distanceLabel);
		}
	}
}
