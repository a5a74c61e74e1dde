using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a game-service button's label, plus a display name and ColorBlock for each of two
/// services.
/// </summary>
public class DordevexGameServiceButton : MonoBehaviour
{
	public Text ButtonText;
	public string GameCenterName = "GAME CENTER";
	public string PlayGamesName = "PLAY GAMES";
	public ColorBlock GameCenterColorBlock;
	public ColorBlock PlayGamesColorBlock;


	void Awake ()
	{

	}
}
