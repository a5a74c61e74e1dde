/*
 * Reads and updates record fields in the Combu local user's customData. The local user must be a
 * CFSUser, or the casts throw.
 */
using UnityEngine;
using PoqXert.MessageBox;
using Combu;


public class testMe : MonoBehaviour {


    public void GetUserData() {

        CFSUser user = (CFSUser)CombuManager.localUser;

        Debug.Log("Personal Records: " + user.customData["personalRecords"]);
        // int.Parse throws unless recordSaveNumber holds the text of a whole number.
        Debug.Log("Record save Number: " + int.Parse(user.customData["recordSaveNumber"].ToString()));
        Debug.Log("Purchase Data: " + user.customData["purchaseData"]);
        Debug.Log("Save Number: " + user.customData["saveNumber"]);

    }


    public void IncreaseSaveNumber() {
        CFSUser user = (CFSUser)CombuManager.localUser;

        int savedRecordNumber = int.Parse(user.customData["recordSaveNumber"].ToString());
        savedRecordNumber += 1;

        // The incremented value is written to customData before the upload, so it stays in memory
        // even if Update fails; PlayerPrefs is written only on success.
        user.customData["recordSaveNumber"] = savedRecordNumber;

        user.Update((bool success, string error) =>
        {
            if (success)
            {
                Debug.Log("recordSaveNumber Uploadeded to server as:" + savedRecordNumber);               
                PlayerPrefs.SetInt("recordSaveNumber", savedRecordNumber);

            }
            else
            {
                // On failure, dialog id 2 opens with Retry and Cancel labels and OKPressed as its
                // callback.
                MsgBox.Show(2,
                            "Save Number upload failed: " + error,
                            "Error",
                            MsgBoxButtons.YES_NO,
                            MsgBoxStyle.Error,
                            OKPressed,
                            true,
                            "Retry",
                            "Cancel",
                            string.Empty);

                Debug.Log("recordSaveNumber upload failed: " + error);
            }
        });


    }


    /// <summary>
    /// Closes the box for ids 1 and 2 whichever button is pressed; any other id is ignored.
    /// </summary>
    public void OKPressed(int id, DialogResult btn)
    {
        if (id == 1) //Success Message
        {
            if (btn == DialogResult.OK) //OK Button
            {
                MsgBox.Close();
            }
            else //Cancel Button
            {
                MsgBox.Close();
            }
            return;
        }
        else if (id == 2) //Error Message
        {
            if (btn == DialogResult.OK) //OK Button
            {
                MsgBox.Close();
            }
            else //Cancel Button
            {
                MsgBox.Close();
            }
            return;
        }
    }



}
