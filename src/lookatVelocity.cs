using UnityEngine;

public class lookatVelocity : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Faces the Rigidbody's direction of travel and needs a Rigidbody on this object.
		Vector3 velocity = GetComponent<Rigidbody> ().velocity;
		if (velocity != Vector3.zero) transform.rotation = Quaternion.LookRotation (velocity);
	}
}
