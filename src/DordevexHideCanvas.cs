/*
 * When the saved "Hide GUI" preference is 1, hides the canvas after WaitTime seconds without
 * touches, and shows it again as soon as the screen is touched.
 */
using UnityEngine;

public class DordevexHideCanvas : MonoBehaviour
{
	public bool DoHide;

	public float WaitTime = 60;
	public Canvas canvas;
	int hideGui;

	void Start()
	{
		if(PlayerPrefs.HasKey("Hide GUI"))
		{
			hideGui = PlayerPrefs.GetInt("Hide GUI");

			if(hideGui == 1)
			{
				DoHide = true;
			}
			else
			{
				DoHide = false;
			}
		}
	}

	void Update() 
	{
		if (DoHide)
		{
			if (Input.touchCount == 0)
			{
				Invoke("HideUI", WaitTime);
			}
			else
			{
				CancelInvoke("HideUI");
				ShowUI();
			}
		}		
	}

	void HideUI()
	{
		canvas.enabled = false;
	}

	void ShowUI()
	{
		canvas.enabled = true;
	}
}
