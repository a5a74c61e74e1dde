using UnityEngine;

public class pegDetails : MonoBehaviour {
public string pegNumber;
public string pegName;
	// Use this for initialization
	void Start () {
		// Drops the first eight characters of the name. Names shorter than eight characters throw.
		pegNumber = this.gameObject.name.Substring(8);
		}
}
