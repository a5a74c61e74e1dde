/*
 * Opens panel 4 of the panel manager when the Combu local user is signed in, and otherwise shows
 * the login panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Combu;
using com.ootii.Helpers;



public class DordevexProfileButton : MonoBehaviour
{
    

    DordevexPanelManager panelManager;
    public GameObject LoginPanel;

    void Start()
    {
        panelManager = FindObjectOfType<DordevexPanelManager>();
    }
	
	public void ButtonPressed()
    {
        var user = CombuManager.localUser;

        if (user.authenticated)
        {
            panelManager.ActivatePanel(4);
        }
        else
        {
            LoginPanel.SetActive(true);
        }
    }
	
}
