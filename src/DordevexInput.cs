/*
 * Bridges on-screen touch controls to input for player 0. Each frame, the left and look joystick
 * vectors are copied into axes of custom controller 0. UI buttons set named buttons on the same
 * controller. Most "Down" handlers schedule their own release after delayForButtonUp seconds.
 * ReelIn and Cast stay pressed until their "Up" handlers are called. Start subscribes to the Pause
 * and BaitBoat actions and OnDestroy removes them. Mode changes swap which controller map
 * categories are enabled and which control objects are visible.
 */
using UnityEngine;
using com.ootii.Messages;
using Rewired;
using ControlFreak2;

public class DordevexInput : MonoBehaviour
{
    public ETCJoystick LeftJoystick;
    public ETCJoystick RightJoystick;
    public TouchJoystick CFLeftJoystick;
    public TouchJoystick CFRightJoystick;
    public TouchJoystick CFLookJoystick;
    /// <summary>
    /// How long, in seconds, a tap-style button stays pressed before its scheduled release; at 1, a
    /// tap reads as held for one second.
    /// </summary>
    public float delayForButtonUp = 1;

    /// <summary>
    /// Set in Start; SetVirtualControls and every button handler write to it.
    /// </summary>
    Rewired.CustomController CustController;
    Rewired.Controller controller;
    Rewired.Player rewiredPlayer;

    /// <summary>
    /// DordevexGameGui on the same GameObject, which GamePaused asks to pause.
    /// </summary>
    DordevexGameGui GuiScript;

    /// <summary>
    /// The general control set that HideAllControls and ShowAllControls switch.
    /// </summary>
    public GameObject[] controlObjects;
    /// <summary>
    /// Flipped on each BaitBoat action to alternate between entering and leaving bait boat mode.
    /// </summary>
    bool BaitboatModeOn;

    public GameObject dropBaitbutton;

    public GameObject[] PlayingFishControlObjects;
    public GameObject[] ControlsToHideWhenPlayingFish;

    bool HoldingFish = false;

    /// <summary>
    /// Found on first use and then cached, so a boat created later is still picked up.
    /// </summary>
    DordevexBaitboatControl BaitBoatControl;

    // Use this for initialization
    void Start()
    {
        rewiredPlayer = ReInput.players.GetPlayer(0);
        
        CustController = ReInput.controllers.GetCustomController(0);

        GuiScript = GetComponent<DordevexGameGui>();
            
        // ButtonJustPressed fires once per press, during the Update loop.
        rewiredPlayer.AddInputEventDelegate(GamePaused, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "Pause");

        rewiredPlayer.AddInputEventDelegate(BaitboatMode, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "BaitBoat");

        MessageDispatcher.AddListener("Resume Fishing", ResumeFishing);
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveListener("Resume Fishing", ResumeFishing);
        // The null check covers an object destroyed before Start has run.
        if(rewiredPlayer != null)
        {
            rewiredPlayer.RemoveInputEventDelegate(GamePaused);
            rewiredPlayer.RemoveInputEventDelegate(BaitboatMode);
        }
    }

    void Update()
    {
        SetVirtualControls();
    }

    void SetVirtualControls()
    {
        CustController.SetAxisValue("LeftX", CFLeftJoystick.GetVector().x);
        CustController.SetAxisValue("LeftY", CFLeftJoystick.GetVector().y);
        // The right-stick axes are fed from the look joystick.
        CustController.SetAxisValue("RightX", CFLookJoystick.GetVector().x);
        CustController.SetAxisValue("RightY", CFLookJoystick.GetVector().y);
    }

    void BaitboatMode(InputActionEventData data)
    { 
        if(!BaitboatModeOn)
        {
            // Disabling Normal and enabling Bait Boat lets the same inputs drive the boat actions.
            rewiredPlayer.controllers.maps.SetMapsEnabled(false, "Normal");
            rewiredPlayer.controllers.maps.SetMapsEnabled(true, "Bait Boat");
            dropBaitbutton.SetActive(true);
            // The right joystick is turned off and hidden while the boat is being driven.
            RightJoystick.activated = false;
            RightJoystick.visible = false;

            BaitboatModeOn = true;

            if(BaitBoatControl == null)
            {
                BaitBoatControl = FindObjectOfType<DordevexBaitboatControl>();
            }

            // If no boat control exists, the maps and UI still switch but no boat is started or
            // stopped.
            if(BaitBoatControl != null)
            {
                BaitBoatControl.UseBoat();
            }
        }
        else
        {
            rewiredPlayer.controllers.maps.SetMapsEnabled(true, "Normal");
            rewiredPlayer.controllers.maps.SetMapsEnabled(false, "Bait Boat");
            dropBaitbutton.SetActive(false);
            RightJoystick.activated = true;
            RightJoystick.visible = true;

            BaitboatModeOn = false;

            if(BaitBoatControl == null)
            {
                BaitBoatControl = FindObjectOfType<DordevexBaitboatControl>();
            }

            if(BaitBoatControl != null)
            {
                BaitBoatControl.StopUsingBoat();
            }
        }
    }

    public void PlayingFish()
    {
        for (int i = 0; i < PlayingFishControlObjects.Length; i++)
        {
            PlayingFishControlObjects[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < ControlsToHideWhenPlayingFish.Length; i++)
        {
            ControlsToHideWhenPlayingFish[i].SetActive(false);
        }

        // Map switching is skipped if Start hasn't set the player yet; the control objects still
        // change.
        if(rewiredPlayer != null)
        {
            rewiredPlayer.controllers.maps.SetMapsEnabled(false, "Normal");
            rewiredPlayer.controllers.maps.SetMapsEnabled(true, "Playing Fish");
        }
    }

    public void NotPlayingFish()
    {
        for (int i = 0; i < PlayingFishControlObjects.Length; i++)
        {
            PlayingFishControlObjects[i].gameObject.SetActive(false);
        }

        // Visibility is restored through ShowAllControls, which re-enables controlObjects. Objects
        // in ControlsToHideWhenPlayingFish come back only if they are also in controlObjects.
        ShowAllControls();

        if(rewiredPlayer != null)
        {
            rewiredPlayer.controllers.maps.SetMapsEnabled(true, "Normal");
            rewiredPlayer.controllers.maps.SetMapsEnabled(false, "Playing Fish");
        }
    }

    public void FishCaught()
    {
        HoldingFish = true;
        // Hides every control until the "Resume Fishing" message re-shows controlObjects.
        HideAllControls();
    }

    public void FishReleased()
    {
        HoldingFish = false;
    }

    void ResumeFishing(IMessage rMessage)
    {
        ShowAllControls();
    }

    public void ReleaseFishButtonDown()
    {
        CustController.SetButtonValue("ReleaseFish", true);
        // Press then auto-release: a second press 0.5 s after the first schedules another release,
        // but the first release at 1 s still ends the hold early.
        vp_Timer.In(delayForButtonUp, ReleaseFishButtonUp);
    }

    void ReleaseFishButtonUp()
    {
        CustController.SetButtonValue("ReleaseFish", false);
    }

    /// <summary>
    /// Handler for the Pause action; it hands control to the GUI script.
    /// </summary>
    void GamePaused(InputActionEventData data)
	{
        GuiScript.Pause();
    }

    public void DropBaitButtonDown()
    {
        CustController.SetButtonValue("DropBait", true);
        vp_Timer.In(delayForButtonUp, DropBaitButtonUp);
    }

    void DropBaitButtonUp()
    {
        CustController.SetButtonValue("DropBait", false);
    }

    public void StrikeButtonDown()
    {
        CustController.SetButtonValue("Strike", true);
        vp_Timer.In(delayForButtonUp, StrikeButtonUp);
    }

    void StrikeButtonUp()
    {
        CustController.SetButtonValue("Strike", false);
    }

    public void ReelButtonDown()
    {
        // Has no timer, so the button stays held until ReelButtonUp is called, for example by a
        // pointer-up event.
        CustController.SetButtonValue("ReelIn", true);
    }

    public void ReelButtonUp()
    {
        CustController.SetButtonValue("ReelIn", false);
    }

    public void NetButtonDown()
    {
        CustController.SetButtonValue("Net", true);
        vp_Timer.In(delayForButtonUp, NetButtonUp);
    }

    void NetButtonUp()
    {
        CustController.SetButtonValue("Net", false);
    }

    public void CastButtonDown()
    {
        // Like ReelIn, stays held until CastButtonUp.
        CustController.SetButtonValue("Cast", true);
    }

    public void CastButtonUp()
    {
        CustController.SetButtonValue("Cast", false);
    }

    public void SetUpButtonDown()
    {
        CustController.SetButtonValue("SetUp", true);
        vp_Timer.In(delayForButtonUp, SetupButtonUp);
    }

    void SetupButtonUp()
    {
        CustController.SetButtonValue("SetUp", false);
    }

    public void PauseButtonDown()
    {
        CustController.SetButtonValue("Pause", true);
        vp_Timer.In(delayForButtonUp, PauseButtonUp);
    }

    void PauseButtonUp()
    {
        CustController.SetButtonValue("Pause", false);
    }

    public void Rod1ButtonDown()
    {
        CustController.SetButtonValue("Rod1", true);
        vp_Timer.In(delayForButtonUp, Rod1ButtonUp);
    }

    void Rod1ButtonUp()
    {
        CustController.SetButtonValue("Rod1", false);
    }

    public void Rod2ButtonDown()
    {
        CustController.SetButtonValue("Rod2", true);
        vp_Timer.In(delayForButtonUp, Rod2ButtonUp);
    }

    void Rod2ButtonUp()
    {
        CustController.SetButtonValue("Rod2", false);
    }

    public void Rod3ButtonDown()
    {
        CustController.SetButtonValue("Rod3", true);
        vp_Timer.In(delayForButtonUp, Rod3ButtonUp);
    }

    void Rod3ButtonUp()
    {
        CustController.SetButtonValue("Rod3", false);
    }

    public void SpodButtonDown()
    {
        CustController.SetButtonValue("Spod", true);
        vp_Timer.In(delayForButtonUp, SpodButtonUp);
    }

    void SpodButtonUp()
    {
        CustController.SetButtonValue("Spod", false);
    }

    public void MarkerButtonDown()
    {
        CustController.SetButtonValue("Marker", true);
        vp_Timer.In(delayForButtonUp, MarkerButtonUp);
    }

    void MarkerButtonUp()
    {
        CustController.SetButtonValue("Marker", false);
    }

    public void BaitboatButtonDown()
    {
        CustController.SetButtonValue("BaitBoat", true);
        vp_Timer.In(delayForButtonUp, BaitboatButtonUp);
    }

    void BaitboatButtonUp()
    {
        CustController.SetButtonValue("BaitBoat", false);
    }

    public void CameraButtonDown()
    {
        CustController.SetButtonValue("Camera", true);
        vp_Timer.In(delayForButtonUp, CameraButtonUp);
    }

    void CameraButtonUp()
    {
        CustController.SetButtonValue("Camera", false);
    }

    public void DragUpButtonDown()
    {
        CustController.SetButtonValue("DragUp", true);
        vp_Timer.In(delayForButtonUp, DragUpButtonUp);
    }

    void DragUpButtonUp()
    {
        CustController.SetButtonValue("DragUp", false);
    }

    public void DragDownButtonDown()
    {
        CustController.SetButtonValue("DragDown", true);
        vp_Timer.In(delayForButtonUp, DragDownButtonUp);
    }

    void DragDownButtonUp()
    {
        CustController.SetButtonValue("DragDown", false);
    }

    /// <summary>
    /// Hides both the general and the fish-fighting controls; ControlsToHideWhenPlayingFish is left
    /// as it is.
    /// </summary>
    public void HideAllControls()
    {
        for (int i = 0; i < controlObjects.Length; i++)
        {
            controlObjects[i].SetActive(false);
        }

        for (int i = 0; i < PlayingFishControlObjects.Length; i++)
        {
            PlayingFishControlObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows only controlObjects; the fish-fighting controls stay hidden.
    /// </summary>
    public void ShowAllControls()
    {
        for (int i = 0; i < controlObjects.Length; i++)
        {
            controlObjects[i].SetActive(true);
        }
    }
}
