/*
 * Drives the in-game HUD panels. It uses the equipment selection to decide which tackle buttons
 * exist, then reacts to dispatcher messages to show or hide the use-buttons panel. GearSetUp
 * records whether gear is deployed, so that fish-fight messages only toggle the panel while gear
 * is set up. Peg, catch-details and pause panels are simple show/hide calls.
 */
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Messages;

public class DordevexGameGui : MonoBehaviour
{
	[Header ("Tackle Item Buttons")]
	public GameObject Rod1Button;
	public GameObject Rod2Button;
	public GameObject Rod3Button;
	public GameObject SpodButton;
	public GameObject MarkerButton;
    public GameObject BaitBoatButton;
	public GameObject UseButtonsPanel;
    public GameObject BivvyButton;

    public GameObject PegPanel;
	public Text PegLabel;
	public GameObject PauseMenu;
	public GameObject CatchDetailsPanel;
	public GameObject EquipmentPanel;
    public GameObject WeatherPanel;

	bool GamePaused;
	bool GearSetUp;

	DordevexEquipmentSelection EquipmentScript;
	spawnGear SpawnGear;

	public GameObject LeavePegButton;
	public GameObject RodJoystick;

	void Awake ()
	{
		// Each listener added here is removed in OnDestroy with the same name and handler, so the
		// dispatcher does not call into a destroyed object.
		MessageDispatcher.AddListener ("GearSetUp", ShowAllUseButtons);
		MessageDispatcher.AddListener ("GearPackedAway", HideAllUseButtons);
		MessageDispatcher.AddListener ("Normal", NotPlayingFish);
		MessageDispatcher.AddListener ("Playing Fish", PlayingFish);
	}

	void OnDestroy ()
	{
		MessageDispatcher.RemoveListener ("GearSetUp", ShowAllUseButtons);
		MessageDispatcher.RemoveListener ("GearPackedAway", HideAllUseButtons);
		MessageDispatcher.RemoveListener ("Normal", NotPlayingFish);
		MessageDispatcher.RemoveListener ("Playing Fish", PlayingFish);
	}

	void Start ()
	{
		// The use buttons stay hidden until a "GearSetUp" message arrives; equipment choice comes
		// first.
		if (UseButtonsPanel.activeInHierarchy)
		{
			UseButtonsPanel.SetActive (false);
		}
		EquipmentPanel.SetActive (true);
	}

	public void ShowHideButtons (DordevexEquipmentSelection script)
	{
		// Kept so the selection's toggles can be read; the method must be handed a selection
		// before buttons are set.
		EquipmentScript = script;
		
		// Rod 2, Rod 3, spod and marker buttons each need both the purchase and the toggle turned
		// on.
		if (SIS.DBManager.isPurchased ("Rod2") && EquipmentScript.Rod2Toggle.isOn)			// If we own Rod 2 and our toggle is set to on
		{
			Rod2Button.SetActive (true);	// Show the button
		}
		else // Others all follow this same set up
		{
			Rod2Button.SetActive (false);
		}

		if (SIS.DBManager.isPurchased ("Rod3") && EquipmentScript.Rod3Toggle.isOn)
		{
			Rod3Button.SetActive (true);
		}
		else
		{
			Rod3Button.SetActive (false);
		}

		if (SIS.DBManager.isPurchased ("Spod") && EquipmentScript.SpodToggle.isOn)
		{
			SpodButton.SetActive (true);
		}
		else
		{
			SpodButton.SetActive (false);
		}

		if (SIS.DBManager.isPurchased ("Marker") && EquipmentScript.MarkerToggle.isOn)
		{
			MarkerButton.SetActive (true);
		}
		else
		{
			MarkerButton.SetActive (false);
		}

		// Bait boat and bivvy work the other way: their button shows unless the "None" option is
		// selected.
		if (EquipmentScript.BaitBoatNoneToggle.isOn)
		{
			BaitBoatButton.SetActive (false);
		}
		else
		{
			BaitBoatButton.SetActive (true);
		}

        if (EquipmentScript.BivvyNoneToggle.isOn)
        {
            BivvyButton.SetActive(false);
        }
        else
        {
            BivvyButton.SetActive(true);
        }

        // The leave-peg button stays hidden until ShowAllUseButtons runs after gear is set up.
        LeavePegButton.SetActive(false);

	}

	public void ShowAllUseButtons (IMessage rMessage)
	{
		GearSetUp = true;
		if (!UseButtonsPanel.activeInHierarchy)
		{
			UseButtonsPanel.SetActive (true);
		}
		LeavePegButton.SetActive(true);
	}

	public void HideAllUseButtons (IMessage rMessage)
	{
		GearSetUp = false;
		if (UseButtonsPanel.activeInHierarchy)
		{
			UseButtonsPanel.SetActive (false);
		}
	}

	void PlayingFish (IMessage rMessage)
	{
		// Hides the panel only if gear is set up, so a fight message before setup does nothing.
		if (GearSetUp && UseButtonsPanel.activeInHierarchy)
		{
			UseButtonsPanel.SetActive (false);
		}
	}

	void NotPlayingFish (IMessage rMessage)
	{
		// Restores the panel after a fight only when gear is still set up, so it does not reappear
		// after "GearPackedAway".
		if (GearSetUp && !UseButtonsPanel.activeInHierarchy)
		{
			UseButtonsPanel.SetActive (true);
		}
	}

	public void ShowPegPanel (string PegDetails)
	{
		PegLabel.text = PegDetails;
        PegPanel.SetActive(true);
	}

	public void HidePegPanel ()
	{
        PegPanel.SetActive(false);
	}


	public void ShowCatchDetails ()
	{
		CatchDetailsPanel.SetActive (true);
	}

	public void HideCatchDetails ()
	{
		CatchDetailsPanel.SetActive (false);
	}

	public void Pause ()
	{
		// Each call flips the paused flag and the menu's visibility together, so one button both
		// opens and closes it.
		if(GamePaused)
		{
			GamePaused = false;
			PauseMenu.SetActive (false);
		}
		else
		{
			GamePaused = true;
			PauseMenu.SetActive (true);
		}
	}
}
