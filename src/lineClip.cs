/*
 * Stores the rod-to-rig distance at the moment the line is clipped, reading it from the endRig on
 * the weight that SpawnTackle spawned; unclipping sets it back to 0.
 */
using UnityEngine;

public class lineClip : MonoBehaviour {
	public float lineClipDistance;
	public bool lineClipped;
	private GameObject bombObject;
	private SpawnTackle spawnTackleScript;
	private endRig endRigScript;

	void Start() {
		spawnTackleScript = gameObject.GetComponent<SpawnTackle>();
		lineClipped = false;
	}

	public void ClipLine() {
		bombObject = spawnTackleScript.spawnedBomb;
		// Before any cast there is no spawned weight, so the call only logs and the clip state
		// stays unchanged.
		if (bombObject != null) {
			endRigScript = bombObject.GetComponent<endRig>();
			lineClipDistance = endRigScript.distanceFromRod;
			lineClipped = true;
		} else {
			Debug.Log("You cannot clip the line before you've cast out!");
		}
	}

	public void UnclipLine() {
		lineClipDistance = 0f;
		lineClipped = false;
	}
}
