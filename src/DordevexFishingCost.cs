/*
 * Charges a one-time coin fee for a fishing session and pushes purchase data and a save counter to
 * the server through Combu. DeductCost picks the free-version or full price and deducts it through
 * SIS only when the balance read in Start covers it, then saves through DordevexSaveData when
 * PlayFab is logged in. UploadData and UpdateSaveNumber each write the Combu user's custom data.
 * On failure each shows a Retry/Cancel box whose id (0 or 1) sends ButtonPressed back to that same
 * step.
 */
using UnityEngine;
using PlayFab;
using Combu;
using PoqXert.MessageBox;

public class DordevexFishingCost : MonoBehaviour
{
	public bool DoLog = false;
	public int Cost = 50;
	public int FreeVersionCost = 5;
	public bool IsFreeVersion;
	/// <summary>
	/// Coin balance read once in Start; DeductCost compares the price against this value.
	/// </summary>
	int Funds;
	bool FirstRun;
	DordevexSaveData saveData;

	void Start ()
    {
		Funds = SIS.DBManager.GetFunds ("coins");
		saveData = FindObjectOfType<DordevexSaveData> ();
    }
	
	public void DeductCost()
	{
		// FirstRun is set only when a deduction happens, so a call with too few coins leaves it
		// false and a later call tries again.
		if (!FirstRun)	// Only run this script once
		{
			if (IsFreeVersion && Funds >= FreeVersionCost)	// If the free version of the game and we have enough coins
			{
				FirstRun = true;

				SIS.DBManager.IncreaseFunds("coins", -FreeVersionCost);	// Decrease Coin total by the free version cost

				if (DoLog)
				{
					Debug.Log("Deducted cost of fishing: " + FreeVersionCost);
				}
			}
			else if (!IsFreeVersion && Funds >= Cost)		// else if the game is full version and we have enough coins
			{
				FirstRun = true;

				SIS.DBManager.IncreaseFunds("coins", -Cost);	// Decrease Coin total by the cost

				if (DoLog)
				{
					Debug.Log("Deducted cost of fishing: " + Cost);
				}
			}

			// This runs whenever the block above is entered, even when nothing was deducted; for
			// example, with 3 coins in the free version no fee is taken, but the data is still
			// saved.
			if (PlayFabClientAPI.IsClientLoggedIn ())	// If we're logged into Playfab
            {
				saveData.SaveData ();	// Save the data to the server, via PlayFab
            }
		}
	}

    void ButtonPressed(int id, DialogResult btn)
    {
        // Popup message response
        if (id == 0)
        {
            if (btn == DialogResult.YES)
            {
                UploadData();
                MsgBox.Close();
            }
            else if (btn == DialogResult.NO)
            {
                MsgBox.Close();
            }
        }
        else if (id == 1)
        {
            if (btn == DialogResult.YES)
            {
                UpdateSaveNumber();
                MsgBox.Close();
            }
            else if (btn == DialogResult.NO)
            {
                MsgBox.Close();
            }
        }
    }

	void UploadData ()
    {
        CFSUser user = (CFSUser)Combu.CombuManager.localUser;
        // Uploads only when the server's saveNumber is not ahead of the local one. Server 4 with
        // local 4 uploads; server 5 with local 4 does nothing.
        if (int.Parse(user.customData["saveNumber"].ToString()) <= PlayerPrefs.GetInt("saveNumber"))
        {
            user.customData["purchaseData"] = PlayerPrefs.GetString("data");
            user.Update((success, error)
                => {
                    if (success)
                    {
                        Debug.Log("Purchase Data Uploadeded to server.");
                        // A successful upload chains into UpdateSaveNumber, so the server counter
                        // moves past the value just compared.
                        UpdateSaveNumber();
                    }
                    else
                    {
                        MsgBox.Show(0, "Upload data failed: " + error, "Error!", MsgBoxButtons.YES_NO, MsgBoxStyle.Error, ButtonPressed, true, "Retry", "Cancel", string.Empty);
                        Debug.Log("Upload data failed: " + error);
                    }
                }
            );
        }
    }

    void UpdateSaveNumber ()
    {
        CFSUser user = (CFSUser)Combu.CombuManager.localUser;
        // Increments the server's counter rather than the local one. PlayerPrefs is set only after
        // the server confirms, so server 4 becomes 5 on both sides.
        int SaveNum = int.Parse(user.customData["saveNumber"].ToString());
        SaveNum++;
        user.customData["saveNumber"] = SaveNum;

        user.Update((success, error)
                 => {
                     if (success)
                     {
                         Debug.Log("saveNumber Uploadeded to server as:" + SaveNum);
                         PlayerPrefs.SetInt("saveNumber", SaveNum);
                     }
                     else
                     {
                         MsgBox.Show(1, "Upload data failed: " + error, "Error!", MsgBoxButtons.YES_NO, MsgBoxStyle.Error, ButtonPressed, true, "Retry", "Cancel", string.Empty);
                         Debug.Log("saveNumber upload failed: " + error);

                     }
                 }
             );
    }
}
