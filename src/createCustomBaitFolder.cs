/*
 * Holds a relative folder path for each platform; Start does nothing with them.
 */
using UnityEngine;

public class createCustomBaitFolder : MonoBehaviour {

	public string windowsDirectoryPath = "/../Custom Bait";
	public string macDirectoryPath = "/../Custom Bait";

	// Use this for initialization
	void Start () {
	}
}
