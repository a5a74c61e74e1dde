/*
 * Tracks a play session. A self-rescheduling one-second timer counts elapsed seconds, and
 * FishCaught adds timestamped lines to a catch log and running totals. DisplayLog writes a summary
 * to Label. Start and end stamps come from the TOD_Sky cycle, which must exist before Start runs.
 * While PausePanel is active, Update rewrites SessionText each frame from the elapsed time and the
 * public peg and rod bait fields.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DordevexSessionDetails : MonoBehaviour
{
    public Text SessionText;
    public GameObject PausePanel;
    private System.TimeSpan timeSpan;

    public int time;
    public string TotalLog;
    private TOD_Sky sky;
    public Text Label;
    private System.DateTime startTime;
    private System.DateTime finishTime;

    private int CatchCount;
    private int WeightCount;

    public string sessionTimeText = "Session Time";
    public string pegText = "Current Peg";
    public string rod1BaitText = "Rod 1 Rig/Bait";
    public string rod2BaitText = "Rod 2 Rig/Bait";
    public string rod3BaitText = "Rod 3 Rig/Bait";
    public string sessionTime = string.Empty;
    public string currentPeg = string.Empty;

    public string rod1Bait = "Unused";
    public string rod2Bait = "Unused";
    public string rod3Bait = "Unused";

    public Color FishSpeciesNameColor = Color.red;

    void Start()
    {
        sky = FindObjectOfType<TOD_Sky>();
        Count();
        startTime = sky.Cycle.DateTime;
        TotalLog = ScriptLocalization.Get("Nothing Caught");
    }

    void Update()
    {
        if (PausePanel.activeInHierarchy)
        {
            SetText();
        }
    }

    private void SetText()
    {
        // TimeSpan.Hours drops whole days, so a session past 24 hours wraps; for example, time
        // 3725 gives 01h:02m:05s.
        sessionTime = string.Format("{0:D2}h:{1:D2}m:{2:D2}s",
             timeSpan.Hours,
             timeSpan.Minutes,
             timeSpan.Seconds);
        SessionText.text = string.Format("{0}: {1}\n\n{2}: {3}\n\n{4}: {5}\n\n{6}: {7}\n\n{8}: {9}\n",
            sessionTimeText, sessionTime, pegText, currentPeg, rod1BaitText, rod1Bait, rod2BaitText, rod2Bait, rod3BaitText, rod3Bait);
    }

    /// <summary>
    /// Each call schedules the next one second later, so the counter keeps running for as long as
    /// the timer keeps firing after Start.
    /// </summary>
    private void Count()
    {
        time++;
        timeSpan = System.TimeSpan.FromSeconds(time);
        vp_Timer.In(1f, Count);
    }

    public void FishCaught(string species, int weight)
    {
        CatchCount++;
        WeightCount += weight;

        // The species name is localized and coloured with a rich-text tag built from
        // FishSpeciesNameColor, and the timestamp is in-game sky time, not the session counter.
        string output = string.Format("{0}: Fish Caught: <color=#{1}>{2}</color> {3}\n",
            sky.Cycle.DateTime.ToString("HH\\:mm\\:ss"),
            ColorUtility.ToHtmlStringRGB(FishSpeciesNameColor),
            ScriptLocalization.Get(species),
            fishWeightConversion.convert(weight));

        // The log starts as the localized placeholder, and the first catch clears it so the
        // placeholder never sits before real entries.
        if (TotalLog == ScriptLocalization.Get("Nothing Caught"))
        {
            TotalLog = string.Empty;
        }

        TotalLog += output;
    }

    public void DisplayLog()
    {
        // The end stamp is taken on each call. The duration shown is sessionTime as SetText last
        // formatted it, which only updates while the pause panel is active.
        finishTime = sky.Cycle.DateTime;

        Label.text = string.Format("{0}: {1} - {2}: {3} - {4}: {5}\n\n{6}: {7}\n\n{8}: {9}\n\n{10}",
            ScriptLocalization.Get("Session Start"),
            startTime.ToString("HH\\:mm\\:ss"),
            ScriptLocalization.Get("Session End"),
            finishTime.ToString("HH\\:mm\\:ss"),
            ScriptLocalization.Get("Session Duration"),
            sessionTime,
            ScriptLocalization.Get("Total Fish Caught"),
            CatchCount,
            ScriptLocalization.Get("Total Weight"),
            fishWeightConversion.convert(WeightCount),
            TotalLog);
    }
}
