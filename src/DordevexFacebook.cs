/*
 * Holds references for a leaderboard panel, a records text and a set of buttons; its only
 * behaviour is hiding the leaderboard panel when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexFacebook : MonoBehaviour {

    public TakePhotoButtonEvents PhotoScript;
    public GameObject LeaderboardPanelGameObject;
	public Text RecordsText;
	public GameObject[] FacebookButtons;

	public bool DoLog = true;

	public string getLeaderboardString = "app/scores";

	private string RecordsString = string.Empty;

	void Start () 
    {			
		LeaderboardPanelGameObject.SetActive (false);
	}
}
