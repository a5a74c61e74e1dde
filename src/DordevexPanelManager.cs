/*
 * Shows one menu panel at a time and plays a sound when switching. Start shows the name panel when
 * no "Player Name" is saved. It then opens the language panel if no language is stored, and
 * StartingPanel otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[RequireComponent(typeof(AudioSource))]
public class DordevexPanelManager : MonoBehaviour {
    public GameObject[] panels;
    public GameObject NamePanel;
    public int StartingPanel = 0;
    public AudioClip PanelSound;
    AudioSource audio;
    bool firstRan;
    public DordevexInitialSetup setupScript;
    public bool LanguageCheck = true;
    public bool CheckName = true;
    public int languagePanelNumber = 3;
    public int NamePanelNumber =5;



    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();

        if (CheckName) {
            // DordevexNamePanel's logout writes a default name rather than deleting the key, so
            // this panel does not reappear after a logout.
            if (!PlayerPrefs.HasKey("Player Name")) {
                NamePanel.SetActive(true);
            }
        }

        if (LanguageCheck) {
            if (PlayerPrefs.HasKey("I2 Language"))
            {
                ActivatePanel(StartingPanel);
            }
            else
            {
                ActivatePanel(languagePanelNumber);
            }
        }
        else {
            {
                ActivatePanel(StartingPanel);
            }
        }


    }

    /// <summary>
    /// panelNumber must be a valid index into panels. The first call, made from Start, is silent
    /// because firstRan is still false; every later switch plays PanelSound if one is set.
    /// </summary>
    public void ActivatePanel(int panelNumber)
	{
        CloseAll();
        panels[panelNumber].SetActive(true);
        if (PanelSound != null && firstRan)
        {
            audio.PlayOneShot(PanelSound);
        }
        firstRan = true;
    }

/// <summary>
/// Every panel is turned off first, so only the chosen one ends up active.
/// </summary>
void CloseAll() {
        for (int i = 0; i < panels.Length; i++)
            {
            panels[i].SetActive(false);
        }
	}
}
