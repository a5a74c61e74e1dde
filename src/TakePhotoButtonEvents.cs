/*
 * Takes screenshots without UI. Releasing the Camera action on player 0 hides the active GuiToHide
 * objects, shows GuiToShow and saves a screenshot. When ScreenshotManager reports the save, a
 * shutter sound plays and the UI is restored. ItemsToReshow records which objects were hidden so
 * that only those come back, and HideGui and ShowGui offer the same hide and restore pair.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;


public class TakePhotoButtonEvents : MonoBehaviour {

    public bool DoLog;


    public GameObject[] GuiToHide;
    public GameObject[] GuiToShow;
    private List<GameObject> ItemsToReshow;


    #region Screenshot Settings
    public string AlbumName = "Carp Fishing Simulator Photos";
    public string ScreenshotName = "CarpFishSim Photo";
    public string message = "Photo saved to your gallery.";
    public AudioClip CameraAudioClip;
    public AudioSource audioSource;
    #endregion

    Player rewiredPlayer;


    void OnEnable()
    {
        // The save callback is subscribed only while enabled, so a save that finishes while this
        // component is disabled does not restore the UI.
        ScreenshotManager.OnScreenshotSaved += ScreenshotSaved;
    }


    void OnDisable()
    {
        ScreenshotManager.OnScreenshotSaved -= ScreenshotSaved;
    }


    void OnDestroy()
    {
        if (rewiredPlayer != null) rewiredPlayer.RemoveInputEventDelegate(TakeScreenshot);
    }


	// Use this for initialization
	void Start () {

        ItemsToReshow = new List<GameObject>();

        rewiredPlayer = ReInput.players.GetPlayer(0);
     
        // Fires once per release of the Camera action, checked in the Update loop; OnDestroy
        // removes this delegate.
        rewiredPlayer.AddInputEventDelegate(TakeScreenshot, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, "Camera");

	}



    void TakeScreenshot(InputActionEventData data)
    {
        ItemsToReshow.Clear();

        //Hide the gui
        for (int i = 0; i < GuiToHide.Length; i++)
        {
            // Only objects active in the hierarchy are recorded, so anything already hidden stays
            // hidden after the restore.
            if (GuiToHide[i].activeInHierarchy == true)
            {
                ItemsToReshow.Add(GuiToHide[i]);
                GuiToHide[i].SetActive(false);
            }
        }

        for (int i = 0; i < GuiToShow.Length; i++)
        {
            GuiToShow[i].SetActive(true);
        }

        //Take the screenshot
        ScreenshotManager.SaveScreenshot(ScreenshotName, AlbumName);
    }


    void ScreenshotSaved(string path) {


        audioSource.PlayOneShot(CameraAudioClip);

        for (int i = 0; i < GuiToShow.Length; i++)
        {
             GuiToShow[i].SetActive(false);
        }

        for (int i = 0; i < ItemsToReshow.Count; i++)
        {
            ItemsToReshow[i].SetActive(true);
        }

   
        if (DoLog)
        {
            Debug.Log("Screenshot finished saving to " + path);
        }
    }



    public void HideGui() {
        // ItemsToReshow is created in Start, so calling HideGui before Start throws. Pair each
        // HideGui with a ShowGui: a second HideGui finds the objects already off and records
        // nothing to restore.
        ItemsToReshow.Clear();

        //Hide the gui
        for (int i = 0; i < GuiToHide.Length; i++)
        {
            if (GuiToHide[i].activeInHierarchy == true)
            {
                ItemsToReshow.Add(GuiToHide[i]);
                GuiToHide[i].SetActive(false);
            }
        }

        for (int i = 0; i < GuiToShow.Length; i++)
        {
            GuiToShow[i].SetActive(true);
        }
    }



    public void ShowGui() {

        for (int i = 0; i < GuiToShow.Length; i++)
        {
            GuiToShow[i].SetActive(false);
        }

        for (int i = 0; i < ItemsToReshow.Count; i++)
        {
            ItemsToReshow[i].SetActive(true);
        }
    }



}
