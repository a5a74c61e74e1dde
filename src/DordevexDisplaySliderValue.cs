/*
 * Keeps a slider's label and the first-person controller's mouse sensitivity in step with the
 * slider, optionally saving the value in PlayerPrefs. Awake finds the controller before Start
 * runs. Start keeps the label's original text as a prefix, so each update rewrites the label
 * instead of appending to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class DordevexDisplaySliderValue : MonoBehaviour {

	public bool SaveToPlayerprefs;
	public string PlayprefsKey;

	public Text sliderText;
	private string oldText;
	public Slider theSlider;
	private FirstPersonController controller;
	
	void Awake()
	{
		controller = FindObjectOfType<FirstPersonController> ();
	}

	void Start () 
	{
		oldText = sliderText.text;

		if (SaveToPlayerprefs) {
			if (PlayerPrefs.HasKey (PlayprefsKey)) {
				// With a saved value, the slider is restored from it. With no saved key, the label
				// shows the controller's current X sensitivity and that value is saved, but the
				// slider itself is left unchanged.
				theSlider.value = PlayerPrefs.GetFloat (PlayprefsKey);
				sliderText.text = string.Format("{0}: {1}", oldText, theSlider.value.ToString("0.0"));	
			} else {							
				sliderText.text = string.Format("{0}: {1}", oldText, controller.m_MouseLook.XSensitivity.ToString("0.0"));
				PlayerPrefs.SetFloat (PlayprefsKey, controller.m_MouseLook.XSensitivity);
			}
		}
	}	
	
	public void SliderUpdated(float value)
	{
		// Formatted to one decimal place, so a value of 3 shows as "Label: 3.0".
		sliderText.text = string.Format("{0}: {1}", oldText, value.ToString("0.0"));
		if (SaveToPlayerprefs) {
			PlayerPrefs.SetFloat (PlayprefsKey, value);
		}

		// The single slider value drives both X and Y sensitivity.
		controller.m_MouseLook.XSensitivity = value;
		controller.m_MouseLook.YSensitivity = value;
	}
}
