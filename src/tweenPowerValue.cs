/*
 * Moves a value back and forth between 0 and 1 at SpeedAdjustment per second until StopBar is set.
 * Enabling the component resets the value and restarts the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class tweenPowerValue : MonoBehaviour
{
	private float ThisFillAmount;

	private float _value;

	public bool StopBar;

	/// <summary>
	/// At 0.1, a full sweep from 0 to 1 takes about 10 seconds.
	/// </summary>
	public float SpeedAdjustment = 0.1f;

	private bool directionUp;

	public bool isPower = true;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		this.StopBar = false;
		this._value = 0f;
		this.ThisFillAmount = 0f;
	}

	private void Update()
	{
		if (!this.StopBar)
		{
			if (this.directionUp)
			{
				this._value += Time.deltaTime * this.SpeedAdjustment;
			}
			if (!this.directionUp)
			{
				this._value -= Time.deltaTime * this.SpeedAdjustment;
			}
			// The direction flips only after the value passes a bound, so it can overshoot 0 or 1
			// by one frame's step.
			if (this._value > 1f)
			{
				this.directionUp = false;
			}
			if (this._value < 0f)
			{
				this.directionUp = true;
			}
			if (this.isPower)
			{
			}
		}
	}
}
