/*
 * Opens the leaderboard for one species. It asks the assigned DordevexDisplayLeaderboard for that
 * species' top scores, then hides the Profile UI element and shows Leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;

public class DordevexSpeciesButton : MonoBehaviour
{
    public Text ButtonText;
    public string Species;
    public DordevexDisplayLeaderboard Leaderboard;

    public void OnClick()
    {
        Leaderboard.LoadTopScores(Species);
        UIManager.HideUiElement("Profile");
        UIManager.ShowUiElement("Leaderboard");
    }
}
