/*
 * Shows a random localized tip on start, then again every delayTime seconds, because ShowTips
 * reschedules itself through vp_Timer.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DordevexTipsDisplay : MonoBehaviour {

	public Text tipsText;
	public string[] tips;
	public bool ShowMultiple = true;
	public float delayTime = 15f;

	// Use this for initialization
	void Start () {
		ShowTips();
	}

	void ShowTips () {
		int tipNumber = Random.Range(0, tips.Length);
		tipsText.text = ScriptLocalization.Get(tips[tipNumber]);

		vp_Timer.In(delayTime, ShowTips);
	}
}
