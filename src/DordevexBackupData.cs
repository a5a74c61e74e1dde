/*
 * Shows ButtonBlockObject whenever the email and confirmation fields differ, and hides it when
 * they match. The comparison is exact and case-sensitive, so two empty fields count as a match.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexBackupData : MonoBehaviour {

    public InputField EmailField;
    public InputField ConfirmEmailField;

    public GameObject ButtonBlockObject;

    // Use this for initialization
    void Start () {

    }

    public void CheckForMatch()
    {
        if(EmailField.text != ConfirmEmailField.text)
        {
            ButtonBlockObject.SetActive(true);
        }
        else
        {
            ButtonBlockObject.SetActive(false);
        }
    }
}
