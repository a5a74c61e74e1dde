using UnityEngine;

public class DordevexHideCanvas : MonoBehaviour
{
	public bool DoHide;

	public float WaitTime = 60;
	public Canvas canvas;
	int val;

	void Start()
	{
		if(PlayerPrefs.HasKey("Hide GUI"))
		{
			val = PlayerPrefs.GetInt("Hide GUI");

			if(val == 1)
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
