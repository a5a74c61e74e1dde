/*
 * Toggles the player into or out of the bivvy on click. It looks up DordevexEnterBivvy lazily and
 * does nothing if none exists.
 */
using UnityEngine;

public class DordevexBivvyButton : MonoBehaviour
{
	private DordevexEnterBivvy enterBivvy;

	public void OnClick()
	{
		if (this.enterBivvy == null)
		{
			this.enterBivvy = Object.FindObjectOfType<DordevexEnterBivvy>();
		}
		if (this.enterBivvy != null)
		{
			if (!this.enterBivvy.InBivvy)
			{
				this.enterBivvy.DoEnterBivvy();
			}
			else
			{
				this.enterBivvy.DoLeaveBivvy();
			}
		}
	}
}
