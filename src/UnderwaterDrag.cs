/*
 * Switches the Rigidbody between its starting drag values and the underwater values whenever its
 * height crosses surfaceLevel. It can also retag the object while it is submerged.
 */
using UnityEngine;

public class UnderwaterDrag : MonoBehaviour
{
	public float underwaterDrag = 8f;

	public float underwaterAnglularDrag = 8f;

	[HideInInspector]
	public bool isUnderwater;

	/// <summary>
	/// Captured in Start and restored on surfacing.
	/// </summary>
	private float originalDrag;

	private float originalAngularDrag;

	private float verticalPosition;

	public float surfaceLevel;

	public bool SetBaitTag;

	private void Start()
	{
		this.originalDrag = base.GetComponent<Rigidbody>().drag;
		this.originalAngularDrag = base.GetComponent<Rigidbody>().angularDrag;
	}

	private void Update()
	{
		this.verticalPosition = base.transform.position.y;
		// isUnderwater guards each branch, so the drag is written only when the height crosses the
		// level, not every frame.
		if (!this.isUnderwater && this.verticalPosition <= this.surfaceLevel)
		{
			base.GetComponent<Rigidbody>().drag = this.underwaterDrag;
			base.GetComponent<Rigidbody>().angularDrag = this.underwaterAnglularDrag;
			if (this.SetBaitTag)
			{
				base.tag = "Bait";
			}
			this.isUnderwater = true;
		}
		// At exactly surfaceLevel both branches run in the same frame, so the object ends that
		// frame with its original drag.
		if (this.isUnderwater && this.verticalPosition >= this.surfaceLevel)
		{
			base.GetComponent<Rigidbody>().drag = this.originalDrag;
			base.GetComponent<Rigidbody>().angularDrag = this.originalAngularDrag;
			if (this.SetBaitTag)
			{
				base.tag = "Untagged";
			}
			this.isUnderwater = false;
		}
	}
}
