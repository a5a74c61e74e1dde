/*
 * Prefills an email field and its confirmation from PlayerPrefs when enabled. SetEmail stores the
 * entry only when both fields match exactly; a mismatch is ignored silently, and two empty fields
 * store an empty string.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;

public class DordevexSaveLoadEmail : MonoBehaviour
{
    public InputField InputField;
    public InputField ConfirmInputField;

    void OnEnable()
    {
        if (PlayerPrefs.HasKey("Email"))
        {
            InputField.text = PlayerPrefs.GetString("Email");
            ConfirmInputField.text = PlayerPrefs.GetString("Email");
        }
    }

    public void SetEmail()
    {
        if (InputField.text == ConfirmInputField.text)
        {
            PlayerPrefs.SetString("Email", InputField.text);
        }
    }
}
