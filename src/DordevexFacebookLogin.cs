/*
 * Holds a key name, a log flag, a button label and two private flags, and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexFacebookLogin : MonoBehaviour {

	public string FbKey = "Use Facebook";
	public bool DoLog = false;
	public Text ButtonText;

	private bool UsingFacebook = false;
	private bool DoLogout = false;
}
