/*
 * Asks the player to confirm leaving the venue with a localized yes/no box. On Yes it either loads
 * SceneName straight away or, when ShowSessionLog is set, shows the session log panel and leaves
 * only once ExitLog is called.
 */
using PoqXert.MessageBox;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DordevexLeaveLevel : MonoBehaviour
{
    public string SceneName;
    public GameObject LogPanel;
    public DordevexSessionDetails sessionDetails;

    public bool ShowSessionLog = true;

    public void OnClick()
    {

        MsgBox.Show(0, I2.Loc.ScriptLocalization.Get("Are you sure Venue"), I2.Loc.ScriptLocalization.Get("Confirmation Required"), MsgBoxButtons.YES_NO, MsgBoxStyle.Question, OKPressed, true, I2.Loc.ScriptLocalization.Get("Yes"), I2.Loc.ScriptLocalization.Get("No"), string.Empty);

    }

    public void OKPressed(int id, DialogResult btn)
    {

        // Without the log, a Yes loads the scene at once, and any answer closes the box.
        if (ShowSessionLog == false)
        {
            if (btn == DialogResult.YES)
            {
                LeaveLevel();
            }

            MsgBox.Close();
        }
        else
        { 
            // The box is closed before the log panel opens; the scene is not loaded here, because
            // ExitLog does that later.
            MsgBox.Close();

            if (btn == DialogResult.YES)
            {
                // Show the Log Panel
                sessionDetails.DisplayLog();
                LogPanel.SetActive(true);
            }

        }


    }

    /// <summary>
    /// Single mode unloads all currently loaded scenes before SceneName is loaded.
    /// </summary>
    void LeaveLevel()
    { 

         //Load level
            SceneManager.LoadScene(SceneName, LoadSceneMode.Single);
    }

    public void ExitLog()
    {
        LeaveLevel();
    }

}
