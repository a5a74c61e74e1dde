/*
 * Freezes the "Bend" animation at speed 0 and sets its time each frame to bendAmount, held between
 * 0 and 4, to pose the rod.
 */
using UnityEngine;

public class rod_bendB : MonoBehaviour {
	private string animName = "Bend";
	public float bendAmount;

	void Start() {
		GetComponent<Animation>()[animName].enabled = true;
		GetComponent<Animation>()[animName].weight = 1f;
		GetComponent<Animation>()[animName].speed = 0f;
	}

	void Update() {
		GetComponent<Animation>()[animName].time = Mathf.Clamp(bendAmount, 0f, 4f);
	}
}
