/*
 * Holds the front and rear anchor objects and offsets that DordevexHoldFish reads to place the
 * hands.
 */
using UnityEngine;

public class DordevexHandPositions : MonoBehaviour
{
	public GameObject FrontPosObject;
	public GameObject RearPosObject;
	public Vector3 FrontPosOffset;
	public Vector3 RearPosOffset;
}
