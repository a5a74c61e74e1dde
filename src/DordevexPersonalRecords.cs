/*
 * Records each fish catch. CheckRecords always notifies the session details. In real-time sessions
 * it also sends PlayFab statistics when logged in, logs an analytics event and compares the weight
 * with a locally stored best for that species. A successful PlayFab update reloads that species'
 * leaderboard after one second. Awake must run first, because it fetches the sibling components
 * and sets both flags.
 */
using Demo;
using PlayFab;
using PlayFab.ClientModels;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Works with DordevexSessionDetails and DordevexShowLeaderboard to send a notification and update local PB records
/// </summary>

public class DordevexPersonalRecords : MonoBehaviour
{
    /// <summary>
    /// Set once in Awake from the PlayFab client state, so a login that completes later is not
    /// picked up here.
    /// </summary>
    [BoxGroup("Settings")]
    public bool PlayFabLoggedIn;

    [BoxGroup("Settings")]
    public bool IsRealTime;
    
    /// <summary>
    /// Personal bests, read from PlayerPrefs on each check and indexed in the same order as
    /// SpeciesNames.
    /// </summary>
    int[] Records;

    DordevexShowLeaderboard Lb;

    [BoxGroup("UI")]
    public GameObject PbBanner;

    /// <summary>
    /// Remembers the species so the delayed LoadLeaderboard knows which board to show. A second
    /// catch within the delay overwrites it.
    /// </summary>
    string SpeciesCaught;

    [BoxGroup("UI")]
    public DordevexCoinPanel coinPanel;

    /// <summary>
    /// Position matters: SpeciesNames[i] is compared with Records[i], so reordering or inserting
    /// names changes which stored best each species is checked against.
    /// </summary>
    [BoxGroup("Settings")]
    public string[] SpeciesNames = new string[]
        {"Common Carp",
         "Mirror Carp",
         "Grass Carp",
         "Ghost Koi",
         "Catfish",
         "Sturgeon",
         "Pike",
         "Perch",
         "Bream",
         "Tench",
         "Zander",
         "Roach",
         "Rudd",
         "Barbel",
         "Chub",
         "Grayling",
         "Golden Tench",
         "Rainbow Trout",
         "Eel",
         "Crucian Carp"};

    DordevexSessionDetails sessionDetails;

    private void Awake()
    {
        // Both components are looked up on this same GameObject.
        sessionDetails = GetComponent<DordevexSessionDetails>();
        Lb = GetComponent<DordevexShowLeaderboard>();

        //Logged in with playfab?
        PlayFabLoggedIn = PlayFabClientAPI.IsClientLoggedIn();

        //Is this a realtime session?
        if (PlayerPrefs.GetString("StartTime") == "0,0")
        {
            IsRealTime = true;
        }
    }

    /// <summary>
    /// Does nothing outside real-time sessions. Otherwise it sends one request with three updates:
    /// the weight under the species name, 1 under "Fish Caught", and the weight under "Total
    /// Weight".
    /// </summary>
    public void SubmitLeaderboardScore(string Species, int Weight)
    {
        if (IsRealTime)
        {

            SpeciesCaught = Species;

            // Send to LB

            var request = new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate>
            {
                new StatisticUpdate {
                    // The species string itself is the statistic name, so each species is its own
                    // leaderboard statistic.
                    StatisticName = Species,
                    Value = Weight
                },
                new StatisticUpdate {
                    StatisticName = "Fish Caught",
                    Value = 1,
                },
                new StatisticUpdate {
                    StatisticName = "Total Weight",
                    Value = Weight,
                }
            }
            };

            PlayFabClientAPI.UpdatePlayerStatistics(request, UpdateSuccess, UpdateFail);
        }
    }

    void UpdateFail(PlayFabError error)
    {
        Debug.Log(error.ErrorMessage);
    }

    void UpdateSuccess(UpdatePlayerStatisticsResult result)
    {
        Debug.Log(result);

        //load LB after a delay to give DB time to synch
        vp_Timer.In(1f, LoadLeaderboard);
    }

    void LoadLeaderboard()
    {
        // Reads SpeciesCaught when the timer fires, not when the score was submitted.
        Lb.LoadPlayfabLeaderboard(SpeciesCaught);
    }

    //Check Records
    public void CheckRecords(string Species,int Weight)
    {
        Debug.Log("Sending Fish Caught Message.....");


        //Flag that a fish was caught on this session.
        sessionDetails.FishCaught(Species, Weight);


        #region Local PB Check
        if (IsRealTime)
        {
            // Send to Playfab LB
            if (PlayFabLoggedIn == true)
            {
                SubmitLeaderboardScore(Species, Weight);
            }

            //Send to Analytics
            var eventName = "Fish Caught";
            Analytics.CustomEvent(eventName, new Dictionary<string, object>
                {{ "Species", Species }, {"Weight", Weight}});

            // A species not in SpeciesNames matches no entry, so no best is checked and the banner
            // is left as it was.
            for (int i = 0; i < SpeciesNames.Length; i++)
            {
                if (Species == SpeciesNames[i])
                {
                    //Check records really exist
                    if (PlayerPrefs.HasKey("Species Records"))
                    {
                        Records = PlayerPrefsX.GetIntArray("Species Records");

                        // The comparison is strict: with a stored 5000 and a catch of 5000, it is
                        // not a new best and the banner is hidden.
                        if (Weight > Records[i])
                        {
                            Records[i] = Weight;
                            PbBanner.SetActive(true);
                            PlayerPrefsX.SetIntArray("Species Records", Records);

                            //Send to Analytics
                            eventName = "Personal Best Caught";
                            Analytics.CustomEvent(eventName, new Dictionary<string, object>
                            {{ "Species", Species }, {"Weight", Weight}});

                            // Sets the coin panel's ForceSave flag only when a new best was
                            // stored.
                            coinPanel.ForceSave = true;

                        }
                        else
                        {
                            PbBanner.SetActive(false);
                        }
                    }
                    else
                    {
                        // With no stored array, the records and the banner stay unchanged.
                        Debug.LogError("Error: No Species Records Found!");
                    }
                }
            }
        }
        #endregion
    }
}
