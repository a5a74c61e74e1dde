/*
 * At scene start, hides the DoozyUI element named FadeElementName: after FadeDelayTime when fading
 * in, or inside Start itself through the call that passes true. ShowElements shows each listed
 * element name in array order.
 */
using UnityEngine;
using DoozyUI;

public class DordevexDoozyStart : MonoBehaviour {

	public string[] Elements;

	public bool FadeInAtSceneStart = true;
	public float FadeDelayTime = 1f;

	public float delayTime = 1.5f;
	public string FadeElementName = "Fade";

	// Use this for initialization
	void Start () 
	{
		if (FadeInAtSceneStart) {
			vp_Timer.In (FadeDelayTime, Fade);
		} else {
			UIManager.HideUiElement (FadeElementName, true);	
		}
	}

	void Fade()
	{
		UIManager.HideUiElement (FadeElementName);
	}
	
	public void ShowElements()
	{
		for (int i = 0; i < Elements.Length; i++) {
			UIManager.ShowUiElement (Elements[i]);		
		}
	}
}
