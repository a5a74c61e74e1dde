using UnityEngine;

/// <summary>
/// Start and Update have no body, so this component does nothing.
/// </summary>
public class ClampAngle : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
 
	}
}
