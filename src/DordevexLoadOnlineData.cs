/*
 * Brings saved progress down from two online backends into PlayerPrefs when the server copy is
 * newer than the local one. Start loads the local counters saveNumber and recordSaveNumber,
 * creating them as 0 when missing, and writes a default Trophies string; LoadCombuData and
 * LoadPlayfabData compare against these counters. Combu data is checked per counter, replacing
 * purchase data or species records and then refreshing the SIS store or the fish records. PlayFab
 * data is requested against the local version and every known key returned is written back.
 * PlayFab failures show as a notification, translated first when the news translation flag is on.
 */
using PlayFab;
using PlayFab.ClientModels;
using PoqXert.MessageBox;
using UnityEngine;
using DoozyUI;
using I2.Loc;
using Combu;

public class DordevexLoadOnlineData : MonoBehaviour
{

    public bool DoLog;

    DordevexFishRecords FishRecords;
    DordevexPlayfab playfabScript;

    /// <summary>
    /// Local copies of the PlayerPrefs counters; a server value must be greater before server data
    /// replaces local data.
    /// </summary>
    public int LocalSaveNumber;
    public int LocalRecordsSaveNumber;

    void Awake()
    {
        playfabScript = FindObjectOfType<DordevexPlayfab>();
        FishRecords = FindObjectOfType<DordevexFishRecords>();
    }

    // Use this for initialization
    void Start ()
    {
	
        // Load Save number
        if (PlayerPrefs.HasKey("saveNumber") == true)
        {
            LocalSaveNumber = PlayerPrefs.GetInt("saveNumber");
        }
        else
        {
            Debug.Log("Missing saveNumber key in playerprefs, saving new one");
            // A missing key is created as 0, so any positive server counter counts as newer on a
            // first run.
            PlayerPrefs.SetInt("saveNumber", 0);
            LocalSaveNumber = 0;
        }


        // Load Records Save Number
        if (PlayerPrefs.HasKey("recordSaveNumber") == true)
        {
            LocalRecordsSaveNumber = PlayerPrefs.GetInt("recordSaveNumber");
        }
        else
        {
            Debug.Log("Missing recordSaveNumber key in playerprefs, saving new one");
            PlayerPrefs.SetInt("recordSaveNumber", 0);
            LocalRecordsSaveNumber = 0;
        }

        // Create Missing Trophies PlayerPrefs
        if (PlayerPrefs.HasKey("Trophies") == false)
        {
            // Six zero values joined by underscores, written only when no Trophies key exists yet.
            PlayerPrefs.SetString("Trophies", "0_0_0_0_0_0");
        }

    }


    public void LoadCombuData()
    {
        
        //LoadCombuData
        CFSUser User = ((CFSUser)CombuManager.localUser);

        // A negative local counter is treated as missing and skips the purchase download.
        if (LocalSaveNumber >= 0)
        { 

            if (User.customData.ContainsKey("saveNumber"))
            {
                // The server counter is held as an object and parsed from its string form; e.g.
                // server 5 against local 3 downloads, while server 3 against local 3 does not.
                int ServerSaveNumber = int.Parse(User.customData["saveNumber"].ToString());

                if ((ServerSaveNumber > LocalSaveNumber))
                {
                    if(DoLog == true)Debug.Log("Found newer save data on server, loading....");

                    //Load the data and save to playerprefs
                    PlayerPrefs.SetString("data", User.customData["purchaseData"].ToString());
                    // Only the PlayerPrefs counter changes here; the LocalSaveNumber field keeps
                    // the value it had.
                    PlayerPrefs.SetInt("saveNumber", ServerSaveNumber);

                    // Reinitializes the SIS database once its saved purchase data has been
                    // replaced.
                    SIS.DBManager.GetInstance().Init();

                    MsgBox.Show(0, "Purchase Data Downloaded", "Information", MsgBoxButtons.OK, MsgBoxStyle.Information, ok, true, "OK", string.Empty, string.Empty);
                    
                }

            }
        }
        else
        {
            Debug.LogWarning("No local saveNumber!");
        }




        // Records Download
        if (LocalRecordsSaveNumber >= 0)
        { 

            if (User.customData.ContainsKey("recordSaveNumber"))
            {
                // Same comparison as for purchases, using the records counter and the
                // personalRecords entry.
                int ServerSaveNumber = int.Parse(User.customData["recordSaveNumber"].ToString());

                if ((ServerSaveNumber > LocalRecordsSaveNumber))
                {
                    if (DoLog == true) Debug.Log("Found newer records data on server, loading....");

                    //Load the data and save to playerprefs
                    PlayerPrefs.SetString("Species Records", User.customData["personalRecords"].ToString());
                    PlayerPrefs.SetInt("recordSaveNumber", ServerSaveNumber);

                    // The fish records are refreshed only after the new species records have been
                    // stored.
                    FishRecords.GetRecords();
                    FishRecords.LoadData();

                    // Ids 0 and 1 tell the purchase and records boxes apart; both close through
                    // ok.
                    MsgBox.Show(1, "Personal Records Downloaded", "Information", MsgBoxButtons.OK, MsgBoxStyle.Information, ok, true, "OK", string.Empty, string.Empty);
                }

            }
        }
        else
        {
            Debug.LogWarning("No local recordSaveNumber!");
        }

        

    }

    void ok(int id, DialogResult btn)
    {
        MsgBox.Close();
    }


    public void LoadPlayfabData()
    {
        // Asks PlayFab for data only if the server version differs from LocalSaveNumber; null Keys
        // requests every key.
        PlayFab.ClientModels.GetUserDataRequest request = new PlayFab.ClientModels.GetUserDataRequest()
        {
            IfChangedFromDataVersion = (uint)LocalSaveNumber,
            Keys = null
        };

        PlayFabClientAPI.GetUserData(request, (result) =>
        {
            Debug.Log("Got user data:");

            // Null or empty Data leaves every local save untouched.
            if ((result.Data == null) || (result.Data.Count == 0))
            {
                Debug.Log("No user data available");
            }
            else
            {
                // The server data version becomes the local save number and is stored after the
                // loop; e.g. version 7 sets saveNumber to 7.
                LocalSaveNumber = ((int)result.DataVersion);

                // Only personalRecords, purchaseData and trophies are copied, each to its own
                // PlayerPrefs key; other keys are ignored.
                foreach (var eachData in result.Data)
                {
                    if (DoLog == true) Debug.Log("Found newer User data on server, loading....");

                    if (eachData.Key == "personalRecords")
                    { 
                        PlayerPrefs.SetString("Species Records", eachData.Value.Value);
                    }

                    if (eachData.Key == "purchaseData")
                    { 
                        PlayerPrefs.SetString("data", eachData.Value.Value);
                    }

                    if (eachData.Key == "trophies")
                    {
                        PlayerPrefs.SetString("Trophies", eachData.Value.Value);
                    }

                }

                PlayerPrefs.SetInt("saveNumber", LocalSaveNumber);

                // Refresh the playfab records
                FishRecords.GetRecords();
                // Records and the store are refreshed once, after all keys have been written.
                FishRecords.LoadData();

                // Reload the sis store
                SIS.DBManager.GetInstance().Init();

                UIManager.ShowNotification(playfabScript.PopupGameObject, 0, true, ScriptLocalization.Get("Information"), ScriptLocalization.Get("Saved Data Downloaded"), null);

            }

        }, (error) =>
        {
            Debug.Log(error.ErrorMessage);

            // With TranslateNews on, the English error report is machine-translated into the
            // current language and shown by TranslateErrorMessage; otherwise it is shown as is.
            if (playfabScript.TranslateNews == true)
            {

                GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            }
            else
            {
                UIManager.ShowNotification(playfabScript.PopupGameObject, 0, true, ScriptLocalization.Get("Error"), error.GenerateErrorReport(), null);
            }


        }, null, null);
    }


    /// <summary>
    /// Receives the translated error text and shows it in the same notification popup.
    /// </summary>
    void TranslateErrorMessage(string result)
    {
        UIManager.ShowNotification(playfabScript.PopupGameObject, 0, true, ScriptLocalization.Get("Error"), result, null);

    }

}
