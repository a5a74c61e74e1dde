/*
 * Holds a rod's settings. At Start the selected test-curve option is turned into a poundage value,
 * and the type switch runs.
 */
using UnityEngine;

public class rodDetails : MonoBehaviour
{
	public enum rodType
	{
		Rod1,
		Rod2,
		Rod3,
		Spod,
		Marker
	}

	public enum rodTestCurve
	{
		twoAndHalf,
		twoAndThreeQuarter,
		three,
		threeAndOneQuarter,
		threeAndHalf,
		SpodAndMarker
	}

	public rodDetails.rodType rodTypeUsed;

	public rodDetails.rodTestCurve testCurve;

	/// <summary>
	/// Overwritten at Start from testCurve. Every option sets a value, so anything entered in the
	/// Inspector is replaced.
	/// </summary>
	public float testCurvePoundage;

	/// <summary>
	/// Accuracy, power and handling all default to 5.
	/// </summary>
	public float RodAccuracy = 5f;

	public float RodPower = 5f;

	public float RodHandling = 5f;

	private void Start()
	{
		this.SetRodType();
		this.CalculateTestCurve();
	}

	private void Update()
	{
	}

	private void CalculateTestCurve()
	{
		// For example, threeAndOneQuarter gives 3.25, and SpodAndMarker gives 4.75.
		switch (this.testCurve)
		{
		case rodDetails.rodTestCurve.twoAndHalf:
			this.testCurvePoundage = 2.5f;
			break;
		case rodDetails.rodTestCurve.twoAndThreeQuarter:
			this.testCurvePoundage = 2.75f;
			break;
		case rodDetails.rodTestCurve.three:
			this.testCurvePoundage = 3f;
			break;
		case rodDetails.rodTestCurve.threeAndOneQuarter:
			this.testCurvePoundage = 3.25f;
			break;
		case rodDetails.rodTestCurve.threeAndHalf:
			this.testCurvePoundage = 3.5f;
			break;
		case rodDetails.rodTestCurve.SpodAndMarker:
			this.testCurvePoundage = 4.75f;
			break;
		}
	}

	private void SetRodType()
	{
		switch (this.rodTypeUsed)
		{
		case rodDetails.rodType.Rod1:
			break;
		case rodDetails.rodType.Rod2:
			break;
		case rodDetails.rodType.Rod3:
			break;
		case rodDetails.rodType.Marker:
			break;
		case rodDetails.rodType.Spod:
			break;
		}
	}
}
