/*
 * Switches the active view among all DordevexCamera objects in the scene by name. SwitchCamera
 * rescans the cameras, disables every one, then enables each one whose name matches. Duplicate
 * names can therefore be on together, and an unknown name leaves all of them off. With DoFade, a
 * "Fade" UI element is shown before the switch and hidden after. A timer then rechecks it.
 */
using System.Collections.Generic;
using DoozyUI;
using UnityEngine;

public class DordevexCameraManager : MonoBehaviour
{
	public bool DoFade;

	public DordevexCamera[] Cameras;

	public bool TorchOn;

	private string cameraName;

	private List<UIElement> visiableElements;

	private void Start()
	{
		this.GetAllCameras();
	}

	private void GetAllCameras()
	{
		this.Cameras = new DordevexCamera[0];
		this.Cameras = Object.FindObjectsOfType<DordevexCamera>();
	}

	public void SwitchCamera(string CameraName)
	{
		// Rescanning on each switch picks up cameras created or enabled since Start.
		this.GetAllCameras();
		if (this.DoFade)
		{
			UIManager.ShowUiElement("Fade", "Uncategorized");
		}
		this.cameraName = CameraName;
		this.DoSwitch();
	}

	public void DoSwitch()
	{
		for (int i = 0; i < this.Cameras.Length; i++)
		{
			this.Cameras[i].camera.enabled = false;
		}
		for (int j = 0; j < this.Cameras.Length; j++)
		{
			if (this.Cameras[j].CameraName == this.cameraName)
			{
				this.Cameras[j].camera.enabled = true;
			}
		}
		if (this.DoFade)
		{
			UIManager.HideUiElement("Fade", false);
			// The hide may not finish, so visibility is checked again after 3 seconds.
			vp_Timer.In(3f, new vp_Timer.Callback(this.DoFadeCheck), null);
		}
	}

	private void DoFadeCheck()
	{
		this.visiableElements = UIManager.GetVisibleUIElements();
		if (this.visiableElements != null)
		{
			for (int i = 0; i < this.visiableElements.Count; i++)
			{
				if (this.visiableElements[i].elementName == "Fade")
				{
					Debug.Log("Fade did not complete properly, trying again...");
					UIManager.HideUiElement("Fade", false);
					this.visiableElements = null;
					// Reschedules itself every 3 seconds while Fade stays visible, and stops at
					// the first check that finds it hidden.
					vp_Timer.In(3f, new vp_Timer.Callback(this.DoFadeCheck), null);
					break;
				}
			}
		}
	}
}
