/*
 * Pushes a rigidbody up while it is below a flat water plane at WaterYPosition. Each physics step
 * it applies an acceleration opposite to gravity times Buoyancy at LocalForcePoint, ramped
 * linearly over the first VolumeHeight of depth. With gravity -9.81, buoyancy 1.5, depth 0.05 and
 * volume height 0.1, the push is 14.7 × 0.5 ≈ 7.36 m/s² upward.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DordevexBuoyantForce : MonoBehaviour
{
	[SerializeField]
	private float m_waterYPosition;

	private Rigidbody m_body;

	[SerializeField]
	private float m_buoyancy = 1.5f;

	[SerializeField]
	private Vector3 m_localForcePoint = Vector3.zero;

	[SerializeField]
	private float m_volumeHeight = 0.1f;

	public float Buoyancy
	{
		get
		{
			return this.m_buoyancy;
		}
		set
		{
			// Negative values are clamped to 0 and logged. The logged check compares the stored
			// value with the one passed in.
			this.m_buoyancy = Mathf.Max(0f, value);
			if (this.m_buoyancy != value)
			{
				Debug.LogError("BuoyantForce: Buoyancy must be positive!");
			}
		}
	}

	public float WaterYPosition
	{
		get
		{
			return this.m_waterYPosition;
		}
		set
		{
			this.m_waterYPosition = value;
		}
	}

	public Vector3 LocalForcePoint
	{
		get
		{
			return this.m_localForcePoint;
		}
		set
		{
			this.m_localForcePoint = value;
		}
	}

	public float VolumeHeight
	{
		get
		{
			return this.m_volumeHeight;
		}
		set
		{
			this.m_volumeHeight = value;
		}
	}

	private void Start()
	{
		this.m_body = base.GetComponent<Rigidbody>();
		if (this.m_body == null)
		{
			Debug.LogError("BuoyantForce: no Rigidbody component is attached to this game object!");
			base.enabled = false;
		}
	}

	private void FixedUpdate()
	{
		// Positive when the body's position is below the water plane. At or above the plane no
		// force is applied.
		float depth = this.m_waterYPosition - this.m_body.position.y;
		if (this.m_body != null && depth > 0f)
		{
			Vector3 force = -Physics.gravity * this.m_buoyancy;
			if (depth < this.m_volumeHeight)
			{
				force *= depth / this.m_volumeHeight;
			}
			// The force is applied at a transformed local point, so an off-centre point also
			// rotates the body. Acceleration mode ignores mass.
			this.m_body.AddForceAtPosition(force, base.transform.TransformPoint(this.m_localForcePoint), ForceMode.Acceleration);
		}
	}
}
