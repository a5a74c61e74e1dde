/*
 * Sets GameManager's HoldingRod flag on or off through its Instance.
 */
using UnityEngine;

public class DordevexDetectUse : MonoBehaviour
{
	public void HoldingRod()
	{
		GameManager.Instance.HoldingRod = true;
	}

	public void NotHoldingRod()
	{
		GameManager.Instance.HoldingRod = false;
	}
}
