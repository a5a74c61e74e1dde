/*
 * Asks the Combu platform for the scores of the leaderboard named by LBnum and writes them into
 * lbText. Each entry shows rank, user name and the score converted to a fish weight; an empty
 * result shows "List is empty".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Combu;
using SIS;

public class DordevexTestLB : MonoBehaviour {

  public Text lbText;
  public int LBnum = 1;

  public void ShowLB() {
    CombuManager.platform.LoadScores(LBnum.ToString(), 1, 25, (scores) => {
      if (scores.Length == 0) {
        lbText.text = "List is empty";
      } else {
        Debug.Log("Found " + scores.Length + " in the leaderbord");
        lbText.text = string.Empty;
        for (int i = 0; i < scores.Length; i++) {
          Score score = (Score)scores[i];

          // Every entry is prefixed with a newline, so the text begins with a blank line.
          lbText.text += "\n";
          lbText.text += string.Format("{0}. {1} - {2}", score.rank, score.user.userName, fishWeightConversion.convert((int)score.value));
        }
      }
    });
  }
}
