/*
 * On enable, registers this GameObject as the GameManager's held-fish position, but only when a
 * GameManager instance exists.
 */
using UnityEngine;

public class DordevexFishPosition : MonoBehaviour 
{
	void OnEnable () 
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.FishHeldPosition = gameObject;
			Debug.Log ("Set FishHeldPosition to gameobject at position: " + gameObject.transform.position);
		}
	}
	
}
