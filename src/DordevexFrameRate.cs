/*
 * Sets the application's target frame rate once in Awake from the chosen enum value and optionally
 * logs it.
 */
using UnityEngine;

public class DordevexFrameRate : MonoBehaviour 
{

	public enum Rate { PlatformDefault, Thirty, Sixty };
	public Rate FrameRate = Rate.Thirty;
	public bool DoLog = true;
	int fps;

	void Awake ()
	{  
		switch(FrameRate)
		{
		case Rate.PlatformDefault:
			// In Unity, -1 means the platform's own default frame rate.
			fps = -1;
			break;
		case Rate.Thirty:
			fps = 30;
			break;
		case Rate.Sixty:
			fps = 60;
			break;
		}

		Application.targetFrameRate = fps;

		if (DoLog)
		{
			Debug.Log (string.Format ("Set target frame rate to {0}", FrameRate));
		}
	}
}
