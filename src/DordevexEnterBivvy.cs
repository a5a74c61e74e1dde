/*
 * Switches between the bivvy camera and the player camera through DordevexCameraManager.
 * DoEnterBivvy, or the EnterBivvy coroutine after waitTime, switches to the bivvy camera and
 * allows leaving only after two seconds. While the player is inside, Update watches the first
 * Rewired player's walk axes, and any movement switches back to the player camera.
 */
using System.Collections;
using UnityEngine;
using Rewired;

public class DordevexEnterBivvy : MonoBehaviour {

	public string CameraName = "Bivvy Camera";
	DordevexCameraManager cameraManager;

	public float waitTime = 3f;
	
	[HideInInspector]
	public bool InBivvy;
	
	bool CanLeave;
	
	Player player;
	
	Collider PlayerCollider;

	void Start()
	{
		cameraManager = FindObjectOfType<DordevexCameraManager>();
		player = ReInput.players.GetPlayer(0);
		InBivvy = false;
	}
	
	void Update()
	{
		if(InBivvy)
		{			
			float Xaxis = player.GetAxis("WalkX");
			float Yaxis = player.GetAxis("WalkY");
			// CanLeave stays false for the first two seconds inside, so walk input held during
			// entry does not exit at once.
			if((Xaxis != 0 || Yaxis !=0) && CanLeave)
			{
				Debug.Log("Leaving Bivvy");
				cameraManager.SwitchCamera("Player Camera");
				InBivvy = false;
				CanLeave = false;
			}	
		}
	}
	
	IEnumerator EnterBivvy()
	{
		yield return new WaitForSeconds(waitTime);
		Debug.Log("Entering Bivvy");
		cameraManager.SwitchCamera(CameraName);	
		InBivvy = true;	
		vp_Timer.In(2f, Delay);
	}
	
	void Delay()
	{
		CanLeave = true;
	}

	public void DoEnterBivvy()
	{
		Debug.Log("Entering Bivvy");
		cameraManager.SwitchCamera(CameraName);	
		InBivvy = true;	
		vp_Timer.In(2f, Delay);
	}

	/// <summary>
	/// Performs the same exit as the movement check in Update, for callers that leave directly.
	/// </summary>
	public void DoLeaveBivvy()
	{
		Debug.Log("Leaving Bivvy");
		cameraManager.SwitchCamera("Player Camera");
		InBivvy = false;
		CanLeave = false;
	}
}
