/*
 * Toggles the torch from a UI button. Each click flips local state, sets the camera manager's
 * TorchOn flag, swaps the button sprite, sends a "Torch On" or "Torch Off" message through
 * MessageDispatcher and plays the matching clip.
 */
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Messages;

public class DordevexTorchButton : MonoBehaviour {

	public Image TorchButton;
	public Sprite TorchOnImage;
	public Sprite TorchOffImage;

	public AudioSource audio;
	public AudioClip TorchOnClip;
	public AudioClip TorchOffClip;

	DordevexCameraManager camManager;
	/// <summary>
	/// Starts false, so the first click turns the torch on.
	/// </summary>
	private bool TorchIsOn;

	void Start() {
		camManager = FindObjectOfType<DordevexCameraManager>();
		if (camManager == null) {
			Debug.LogError("Error: Cannot Find Camera Manager in scene!");
		}
	}

	public void OnClick() {
		if (TorchIsOn) {
			TorchIsOn = false;
			camManager.TorchOn = false;
			TorchButton.sprite = TorchOffImage;
			MessageDispatcher.SendMessage("Torch Off");
			audio.PlayOneShot(TorchOffClip);
		} else {
			TorchIsOn = true;
			camManager.TorchOn = true;
			TorchButton.sprite = TorchOnImage;
			MessageDispatcher.SendMessage("Torch On");
			audio.PlayOneShot(TorchOnClip);
		}
	}
}
