/*
 * Fetches a PlayFab leaderboard, either the top entries or the entries around the current player,
 * and writes it as rich text into ScoresText, along with title and reset-time labels.
 * LoadTopScores and LoadPlayfabLeaderboard store the board name in leaderboardName. The success
 * callbacks, ShowTitle and ShowResetInfo all read that name later, so it must be set before the
 * request is sent. Both success callbacks build the same output: the name "Fish Caught" shows raw
 * stat values, and every other name passes values through fishWeightConversion.convert. The two
 * button methods reuse the last board name, so one Load call must come first.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;

public class DordevexDisplayLeaderboard : MonoBehaviour {

	public Text TitleText;
	public Text ScoresText;
	public Text ResetText;
	public Text ResetDateText;

	private string leaderboardName;
	/// <summary>
	/// Read from PlayerPrefs on the first load and reused afterwards; rows whose DisplayName equals
	/// it are highlighted.
	/// </summary>
	private string PlayerName;

	/// <summary>
	/// Sent as MaxResultsCount in both request kinds.
	/// </summary>
	public int MaxResultsPerPage = 25;

	public Color PlayerHighlight = Color.cyan;
	
	public void LoadTopScores(string name)
    {
		// PlayerPrefs.GetString returns an empty string for a missing key, so after the first call
		// PlayerName is non-null and is not read again, even if the saved name changes.
		if (PlayerName == null){
			PlayerName = PlayerPrefs.GetString("Player Name");
		}        
        
		// Set before ShowTitle and before the request, because ShowTitle and the asynchronous
		// callbacks both read it.
		leaderboardName = name;

		ShowTitle();

        var request = new GetLeaderboardRequest
			{
				MaxResultsCount = MaxResultsPerPage,
				StatisticName = name
			};
		PlayFabClientAPI.GetLeaderboard(request, TopScoresSuccess, OnFailure);
    }

	private void TopScoresSuccess(GetLeaderboardResult result)
    {
        // The reset label is written before the rows, even when the board turns out to be empty.
        ShowResetInfo(result.NextReset.Value);
        
        if (result.Leaderboard.Count == 0) {
			ScoresText.text = "No records to show!";
		} else {
			ScoresText.text = string.Empty;

            for (int i = 0; i < result.Leaderboard.Count; i++) {
                PlayerLeaderboardEntry player = result.Leaderboard[i];

				// Each row starts with a newline, so the text begins with an empty line before the
				// first entry.
				ScoresText.text += "\n";

				// "Fish Caught" shows the stat as a plain number; every other board passes it
				// through fishWeightConversion.convert first.
				if (leaderboardName != "Fish Caught") {
					if (PlayerName == player.DisplayName) {
						// Position is shown plus one, so an entry at Position 0 reads as rank 1.
						// The player's own row is wrapped in a color tag built from
						// PlayerHighlight, so the default cyan gives <color=#00FFFF>.
						ScoresText.text += string.Format ("<color=#{0}>{1}. {2} - {3}</color>", ColorUtility.ToHtmlStringRGB (PlayerHighlight), player.Position + 1, player.DisplayName, fishWeightConversion.convert (player.StatValue));
					} else {
						ScoresText.text += string.Format ("{0}. {1} - {2}", (player.Position + 1), player.DisplayName, fishWeightConversion.convert (player.StatValue));
					}
				} else {
					if (PlayerName == player.DisplayName) {
						ScoresText.text += string.Format ("<color=#{0}>{1}. {2} - {3}</color>", ColorUtility.ToHtmlStringRGB (PlayerHighlight), player.Position + 1, player.DisplayName, player.StatValue);
					} else {
						ScoresText.text += string.Format ("{0}. {1} - {2}", (player.Position + 1), player.DisplayName, player.StatValue);
					}
				}
	        }
        }
    }

    /// <summary>
    /// Re-requests the current board centred on the player, using leaderboardName from an earlier
    /// load.
    /// </summary>
    public void FindMeButton()
    {
	    LoadPlayfabLeaderboard(leaderboardName);
    }
    
    public void TopScoresButton()
    {
	    LoadTopScores(leaderboardName);
    }

    public void LoadPlayfabLeaderboard(string name)
    {
	    if (PlayerName == null){
			PlayerName = PlayerPrefs.GetString("Player Name");
		}        
        
	    leaderboardName = name;

	    ShowTitle();

        var request = new GetLeaderboardAroundPlayerRequest
			{
				MaxResultsCount = MaxResultsPerPage,
				StatisticName = name
			};
		PlayFabClientAPI.GetLeaderboardAroundPlayer(request, AroundPlayerSuccess, OnFailure);
    }

    /// <summary>
    /// Any request error replaces the score list with PlayFab's generated report.
    /// </summary>
    private void OnFailure(PlayFabError error)
    {
        ScoresText.text = error.GenerateErrorReport();
    }

	/// <summary>
	/// Renders the same way as TopScoresSuccess, but the entries are those around the player, so
	/// the first shown rank need not be 1.
	/// </summary>
	private void AroundPlayerSuccess(GetLeaderboardAroundPlayerResult result)
    {
        ShowResetInfo(result.NextReset.Value);

        if (result.Leaderboard.Count == 0) {
			ScoresText.text = "No records to show!";
		} else {
			ScoresText.text = string.Empty;
			for (int i = 0; i < result.Leaderboard.Count; i++) {
				PlayerLeaderboardEntry player = result.Leaderboard[i];

				ScoresText.text += "\n";

				if (leaderboardName != "Fish Caught") {
					if (PlayerName == player.DisplayName) {
						ScoresText.text += string.Format ("<color=#{0}>{1}. {2} - {3}</color>", ColorUtility.ToHtmlStringRGB (PlayerHighlight), player.Position + 1, player.DisplayName, fishWeightConversion.convert (player.StatValue));
					} else {
						ScoresText.text += string.Format ("{0}. {1} - {2}", (player.Position + 1), player.DisplayName, fishWeightConversion.convert (player.StatValue));
					}
				} else {
					if (PlayerName == player.DisplayName) {
						ScoresText.text += string.Format ("<color=#{0}>{1}. {2} - {3}</color>", ColorUtility.ToHtmlStringRGB (PlayerHighlight), player.Position + 1, player.DisplayName, player.StatValue);
					} else {
						ScoresText.text += string.Format ("{0}. {1} - {2}", (player.Position + 1), player.DisplayName, player.StatValue);
					}
				}
	        }
        }
    }
    
    void ShowResetInfo(DateTime date)
    {
	    // The two weekly boards get competition wording; any other name gets reset wording. The
	    // format gives 12-hour time with AM/PM, then the day and the full month name.
	    if (leaderboardName == "Fish Caught" || leaderboardName == "Total Weight") {
		    ResetText.text = string.Format ("Current Weekly Competition ends: {0}", date.ToString ("h:mm tt - d MMMM"));
	    } else {
		    ResetText.text = string.Format ("Leaderboard resets on: {0}", date.ToString ("h:mm tt - d MMMM"));
	    }
    }

    private void ShowTitle()
    {
	    // Uses the same name split as ShowResetInfo, so the weekly boards get a weekly title and
	    // all others a monthly one.
	    if (leaderboardName == "Fish Caught" || leaderboardName == "Total Weight") {
		    TitleText.text = string.Format ("This weeks {0} leaderboard", leaderboardName);
	    } else {
		    TitleText.text = string.Format ("Biggest {0} Catches this month", leaderboardName);
	    }
    }
}
