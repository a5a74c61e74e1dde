/*
 * On enable, registers this GameObject as the GameManager's fish-release position, but only when a
 * GameManager instance exists.
 */
using UnityEngine;

public class DordevexFishReleasePoint : MonoBehaviour 
{
	void OnEnable () 
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.FishReleasePosition = gameObject;
			Debug.Log ("Set FishReleasePosition to gameobject at position: " + gameObject.transform.position);
		}
	}
	
}
