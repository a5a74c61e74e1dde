/*
 * Plays a shared click sound on each press of this object's Button. It uses the AudioSource on the
 * scene object named "_Button Audio", found in Awake before Start adds the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexButtonSounds : MonoBehaviour {
	[SerializeField]
	private Button MyButton;

	private AudioSource source;

	private void Awake() {
		this.MyButton = base.GetComponent<Button>();
		this.source = GameObject.Find("_Button Audio").GetComponent<AudioSource>();
	}

	private void Start() {
		this.MyButton.onClick.AddListener(delegate {
			this.ClickSound();
		});
	}

	private void ClickSound() {
		this.source.Play();
	}
}
