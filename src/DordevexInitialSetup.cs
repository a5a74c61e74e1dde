/*
 * Moves purchase data kept under legacy PlayerPrefs keys into the shop database, then syncs it
 * with a cloud user record. DoImport copies the balance, maps owned-item flags to item IDs and
 * marks the unlimited item as owned. When deleteOldData is set it deletes the old keys. It then
 * shows a confirmation and, if the user is signed in, calls SaveToCloud. SaveToCloud reads the
 * server's saveNumber: at 0 it uploads the local data, otherwise it downloads the server copy.
 * Message boxes report each result, and their ids route button presses to OKPressed.
 */
using UnityEngine;
using PoqXert.MessageBox;
using Combu;
using SIS;

public class DordevexInitialSetup : MonoBehaviour
{
    public bool DoLog = false;
    public bool UseCloud = true;
    public bool promptToBackup = true;
    public GameObject BackupWindow;
    public bool deleteOldData;

    public string currencyName = "coins";
    public bool[] itemOwned;

    DordevexNamePanel namePanel;

    public int BackupPanelNumber = 2;

    void Awake()
    {
        namePanel = FindObjectOfType<DordevexNamePanel>();
    }

    void Start()
    {
    }

    public void CheckBackup()
    {
        // The legacy balance key is the sign that there is old data to offer a backup for.
        if(PlayerPrefs.HasKey("Player Balance") && promptToBackup)
        {
            BackupWindow.SetActive(true);
        }
    }

    public void DoImport()
    { 
        // The whole import depends on the balance key; without it, the item and unlimited flags
        // are ignored.
        if (PlayerPrefs.HasKey("Player Balance")) 
        {
            if(DoLog)Debug.Log ("Started Data Import");

            if(PlayerPrefs.HasKey("Player Balance"))
            {
                DBManager.SetFunds(currencyName, PlayerPrefs.GetInt("Player Balance"));
                // When deleteOldData is false the key stays, so a later DoImport call imports the
                // same data again.
                if(deleteOldData)PlayerPrefs.DeleteKey("Player Balance");
            }

            if(PlayerPrefs.HasKey("Items Owned"))
            {
                itemOwned = PlayerPrefsX.GetBoolArray("Items Owned");
                // Each array position maps to one fixed item ID: {false, true, true} marks Rod3
                // and Spod as purchased. Positions past 5 are skipped.
                for(int i = 0; i < itemOwned.Length; i++)
                {
                    if(itemOwned[i])
                    {
                        if(i == 0)
                        {
                            DBManager.SetToPurchased("Rod2");
                        }
                        else if(i == 1)
                        {
                            DBManager.SetToPurchased("Rod3");
                        }
                        else if(i == 2)
                        {
                            DBManager.SetToPurchased("Spod");
                        }
                        else if(i == 3)
                        {
                            DBManager.SetToPurchased("Marker");
                        }
                        else if(i == 4)
                        {
                            DBManager.SetToPurchased("Baitboat");
                        }
                        else if(i == 5)
                        {
                            DBManager.SetToPurchased("Bivvy");
                        }
                    }
                }
                if(deleteOldData)PlayerPrefs.DeleteKey("Items Owned");
            }

            if(PlayerPrefs.HasKey("Unlimited Owned"))
            {
                // The key's mere presence marks the item purchased, whatever value it holds.
                DBManager.SetToPurchased("Giantica");
                if(deleteOldData)PlayerPrefs.DeleteKey("Unlimited Owned");
            }

            // Message id 0 only closes the box when OK is pressed, in OKPressed.
            MsgBox.Show(0, "Previous Data imported successfully.", "Information", MsgBoxButtons.OK, MsgBoxStyle.Information, OKPressed, true);

            if(DoLog)Debug.Log ("Data Import Successful");
            
            // Cloud sync is attempted only for a signed-in user; otherwise the import stays local.
            if (CombuManager.platform.localUser.authenticated)
            {
                SaveToCloud ();
            }
        }
    }

    void SaveToCloud()
    {
        // Nothing is synced unless local purchase data exists under "data".
        if (PlayerPrefs.HasKey("data"))
        {
            CFSUser user = (CFSUser)CombuManager.localUser;
                
            if (user.customData.ContainsKey("saveNumber"))
            {
                // The stored value is turned into a string and then parsed, so a value that is not
                // an integer string throws FormatException here.
                int saveNumber = int.Parse(user.customData["saveNumber"].ToString());

                // A saveNumber of 0 uploads the local copy. Any other value is treated as a newer
                // server copy, which replaces the local data.
                if (saveNumber == 0) 
                {
                    user.customData["purchaseData"] = PlayerPrefs.GetString("data");
                    user.customData["saveNumber"]   = 1;

                    // The upload finishes asynchronously. On success the local saveNumber becomes
                    // 1 and the database reloads from PlayerPrefs.
                    user.Update((bool success, string error) => 
                    {
                        if (success) 
                        {
                            PlayerPrefs.SetInt ("saveNumber", 1);

                            if(DoLog)Debug.Log("Successfully saved purchase data to Cloud");

                            DBManager.GetInstance().Init();
                        }
                        else 
                        {
                            // A failure opens message id 1, which OKPressed treats as a retry
                            // prompt.
                            MsgBox.Show(1, "Data upload failed: " + error, "Error", MsgBoxButtons.YES_NO, MsgBoxStyle.Error, OKPressed, true, "Retry", "Cancel");
                        }
                    });
                }
                else 
                {
                    if(DoLog)Debug.Log("Found newer save data on server, loading....");

                    // The server data is written into PlayerPrefs before Init, so the database
                    // reloads from the downloaded copy.
                    PlayerPrefs.SetString("data", user.customData["purchaseData"].ToString());
                    PlayerPrefs.SetInt("saveNumber", int.Parse(user.customData["saveNumber"].ToString()));
                                        
                    DBManager.GetInstance().Init();

                    MsgBox.Show(0, "Purchase Data Downloaded", "Information", MsgBoxButtons.OK, MsgBoxStyle.Information, OKPressed, true);
                }
            }
        }
    }

    /// <summary>
    /// Routes dialog results by message id: id 1 retries SaveToCloud on OK and otherwise just
    /// closes; id 0 only closes.
    /// </summary>
    public void OKPressed(int id, DialogResult btn)
    {
        if (id == 1)
        {
            if (btn == DialogResult.OK)
            {
                MsgBox.Close();
                SaveToCloud();
            }
            else
            {
                MsgBox.Close();
            }
        }
        else if (id == 0)
        {
            MsgBox.Close();
        }
    }
}
