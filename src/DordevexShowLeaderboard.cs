/*
 * Fills a text panel with leaderboard entries from either PlayFab or Combu. Start records whether
 * the chosen backend reports a logged-in player. Each loader writes rows as rank, name and weight
 * converted by fishWeightConversion, then makes LeaderboardPanel visible. PlayFab failures put the
 * error report in the same text field.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Combu;
using DoozyUI;
using PlayFab;
using PlayFab.ClientModels;

public class DordevexShowLeaderboard : MonoBehaviour
{
    private bool _isAuthenticated;
    public bool DoLog = true;
    public Text LeaderboardTextObject;
    public GameObject LeaderboardPanel;
    private string leaderboardText;
    public bool UsePlayFab = true;
    string RecordSpecies;

    // Setting centric scores
    public bool PlayerCentricScores = true;

    // Setting MaxResultsPerPage
    public int MaxResultsPerPage = 25;

    void Start()
    {
        if (!UsePlayFab)
        {
            // With PlayFab off, CombuManager.instance must exist by Start; the flag is read once
            // here and not refreshed.
            _isAuthenticated = CombuManager.instance.isAuthenticated;
            if (DoLog)
            {
                Debug.Log("_isAuthenticated = " + _isAuthenticated);
            }
        }
        else
        {
            _isAuthenticated = PlayFabClientAPI.IsClientLoggedIn();
        }
    }

    public void LoadPlayfabLeaderboard(string name)
    {
        // Asks for at most MaxResultsPerPage entries around the current player for the statistic
        // named by the caller.
        var request = new GetLeaderboardAroundPlayerRequest
        {
            MaxResultsCount = MaxResultsPerPage,
            StatisticName = name
        };

        PlayFabClientAPI.GetLeaderboardAroundPlayer(request, OnSuccess, OnFailure, null);
    }

    private void OnFailure(PlayFabError error)
    {
        LeaderboardTextObject.text = error.GenerateErrorReport();
        LeaderboardPanel.SetActive(true);
    }

    /// <summary>
    /// Each row begins with a newline, so the text opens with a blank line. PlayFab positions start
    /// at zero, so Position 0 prints as rank 1.
    /// </summary>
    private void OnSuccess(GetLeaderboardAroundPlayerResult result)
    {
        if (result.Leaderboard.Count == 0)
        {
            LeaderboardTextObject.text = "No records to show!";
        }
        else
        {
            LeaderboardTextObject.text = string.Empty;
            for (int i = 0; i < result.Leaderboard.Count; ++i)
            {
                var entry = result.Leaderboard[i];
                LeaderboardTextObject.text += ("\n");
                LeaderboardTextObject.text += string.Format("{0}. {1} - {2}", entry.Position + 1, entry.DisplayName, fishWeightConversion.convert(entry.StatValue));
            }
        }

        LeaderboardPanel.SetActive(true);
    }

    /// <summary>
    /// Loads the leaderboard 
    /// </summary>

    public void LoadLeaderboardScores(int leaderboardId)
    {
        // Requests page 1 with a fixed 25 entries rather than MaxResultsPerPage; Combu ranks print
        // as given, with no shift.
        CombuManager.platform.LoadScores(
                leaderboardId.ToString(),
                1,
                25,
                (IScore[] scores) =>
                {
                    if (scores.Length == 0)
                    {
                        LeaderboardTextObject.text = "No records to show!";
                    }
                    else
                    {
                        LeaderboardTextObject.text = string.Empty;
                        for (int i = 0; i < scores.Length; i++)
                        {
                            // The cast expects the platform to return Combu Score objects, and the
                            // float value is truncated to int before conversion.
                            Score score = (Score)scores[i];
                            LeaderboardTextObject.text += ("\n");
                            LeaderboardTextObject.text += string.Format("{0}. {1} - {2}", score.rank, score.user.userName, fishWeightConversion.convert((int)score.value));
                        }
                    }
                }
        );
        // The panel opens as soon as the request is issued, without waiting for the callback, so
        // it can show earlier text until results arrive.
        LeaderboardPanel.SetActive(true);
    }
}
