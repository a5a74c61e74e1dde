using UnityEngine;

public class lookatVelocity : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Faces the Rigidbody's direction of travel and needs a Rigidbody on this object.
		transform.rotation = Quaternion.LookRotation (GetComponent<Rigidbody> ().velocity);
	}
}
