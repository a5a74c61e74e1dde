/*
 * Wraps a DoozyUI element whose name is the static ElementName, so FadeOut and FadeIn work without
 * an instance: FadeOut shows the element and FadeIn hides it. On start, Init runs after delayTime
 * and hides the element, using the call that passes true when FadeInAtSceneStart is off.
 */
using UnityEngine;
using DoozyUI;

public class DordevexFade : MonoBehaviour {

	/// <summary>
	/// Static, so changing it affects every caller of FadeOut, FadeIn and Init.
	/// </summary>
	public static string ElementName = "Fade";

	public bool FadeInAtSceneStart = true;
	public float delayTime = 1.5f;

	void Start()
	{
		vp_Timer.In(delayTime, Init);
	}

	public static void FadeOut()
	{
		UIManager.ShowUiElement (DordevexFade.ElementName);
	}

	public static void FadeIn()
	{
		UIManager.HideUiElement (DordevexFade.ElementName);
	}

	void Init()
	{
		if (FadeInAtSceneStart) {
			UIManager.HideUiElement (DordevexFade.ElementName);
		} else {
			UIManager.HideUiElement (DordevexFade.ElementName, true);	
		}
	}
}
