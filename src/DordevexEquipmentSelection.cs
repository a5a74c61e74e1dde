/*
 * Turns the loadout toggles into spawn flags on spawnGear's TackleItems and into chosen-name
 * strings, then passes itself to DordevexGameGui.ShowHideButtons. Start hides the toggle of each
 * item that SIS.DBManager reports as not purchased; the none options and the mat toggle are never
 * hidden. ProcessToggleData then reads the toggles and uses IsActive, so a hidden rod toggle
 * leaves its items' flags as they were.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class DordevexEquipmentSelection : MonoBehaviour {

	private spawnGear gearSpawnScript;
	private DordevexGameGui GameGui;

	[BoxGroup("Rod Toggles")]
	public Toggle FloatRodToggle;
	[BoxGroup("Rod Toggles")]
	public Toggle Rod2Toggle;
	[BoxGroup("Rod Toggles")]
	public Toggle Rod3Toggle;
	[BoxGroup("Rod Toggles")]
	public Toggle SpodToggle;
	[BoxGroup("Rod Toggles")]
	public Toggle MarkerToggle;
	
	[BoxGroup("Bait Boat Toggles")]
	public Toggle BaitBoatNoneToggle;
	[BoxGroup("Bait Boat Toggles")]
	public Toggle AtomBaitBoatToggle;
	[BoxGroup("Bait Boat Toggles")]
	public Toggle MicroDogBaitBoatToggle;
	
	[BoxGroup("Bivvy Toggles")]
	public Toggle BivvyNoneToggle;
	[BoxGroup("Bivvy Toggles")]
	public Toggle CompactBivvyToggle;
	[BoxGroup("Bivvy Toggles")]
	public Toggle StashTitanBivvyToggle;
	[BoxGroup("Bivvy Toggles")]
	public Toggle SoxSuperBrollyToggle;
	[BoxGroup("Bivvy Toggles")]
	public Toggle ArmorBivvyToggle;

	[BoxGroup("Alarm Toggles")]
	public Toggle SoxMicroToggle;
	[BoxGroup("Alarm Toggles")]
	public Toggle DelsimToggle;
	[BoxGroup("Alarm Toggles")]
	public Toggle SattsToggle;

	[BoxGroup("Fish Care Toggles")]
	public Toggle MatToggle;
	[BoxGroup("Fish Care Toggles")]
	public Toggle CradleToggle;

	/// <summary>
	/// Each chosen field is set by ProcessToggleData from the first toggle that is on in its group,
	/// and keeps its last value when no toggle in the group is on.
	/// </summary>
	[BoxGroup("Other")]
	public string AlarmChosen;
	[BoxGroup("Other")]
	public string BivvyChosen;
	[BoxGroup("Other")]
	public string BoatChosen;
	[BoxGroup("Other")]
	public string FishcareChosen;

	List<Toggle> AllToggles;

	void Start()
	{
		gearSpawnScript = FindObjectOfType<spawnGear> ();
		GameGui = FindObjectOfType<DordevexGameGui> ();

		// Each product ID is a string lookup; a product that is not purchased hides its toggle,
		// which ProcessToggleData then treats as inactive.
		if (!SIS.DBManager.isPurchased("FloatRod")) {
			FloatRodToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Rod2")) {
			Rod2Toggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Rod3")) {
			Rod3Toggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Spod")) {
			SpodToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Marker")) {
			MarkerToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Baitboat")) {
			AtomBaitBoatToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("MicroDog")) {
			MicroDogBaitBoatToggle.gameObject.SetActive(false);
		}
		
		if (!SIS.DBManager.isPurchased("Compact")) {
			CompactBivvyToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Titan")) {
			StashTitanBivvyToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("SuperBrolly")) {
			SoxSuperBrollyToggle.gameObject.SetActive(false);
		}
		
		if (!SIS.DBManager.isPurchased("Armor")) {
			ArmorBivvyToggle.gameObject.SetActive(false);
		}

		
		if (!SIS.DBManager.isPurchased("SoxMicro")) {
			SoxMicroToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("Delsim")) {
			DelsimToggle.gameObject.SetActive(false);
		}

		if (!SIS.DBManager.isPurchased("saats")) {
			SattsToggle.gameObject.SetActive(false);
		}
	
		if (!SIS.DBManager.isPurchased("Cradle")) {
			CradleToggle.gameObject.SetActive(false);
		}
	}

	public void ProcessToggleData()
	{
		for (int i = 0; i < gearSpawnScript.TackleItems.Length; i++) 
		{
			string name = gearSpawnScript.TackleItems [i].Name;
			
			// The float rod replaces Rod1: when the toggle is on, Float Rod spawns and Rod1 does
			// not, and when it is off the reverse holds. If the toggle is hidden, neither item's
			// flag is touched.
			if (FloatRodToggle.IsActive()) {
				if (FloatRodToggle.isOn) {
					if (name == "Rod1") {
						gearSpawnScript.TackleItems [i].SpawnItem = false;
					}
					if (name == "Float Rod") {
						gearSpawnScript.TackleItems [i].SpawnItem = true;
					}
				} else {
					if (name == "Rod1") {
						gearSpawnScript.TackleItems [i].SpawnItem = true;
					}
					if (name == "Float Rod") {
						gearSpawnScript.TackleItems [i].SpawnItem = false;
					}
				}
			}

			// Each of these items mirrors its toggle only while the toggle is active; otherwise
			// the flag set earlier stays.
			if (name == "Rod2" && Rod2Toggle.IsActive ()) {
				gearSpawnScript.TackleItems [i].SpawnItem = Rod2Toggle.isOn;
			} else if (name == "Rod3" && Rod3Toggle.IsActive ()) {
				gearSpawnScript.TackleItems [i].SpawnItem = Rod3Toggle.isOn;
			} else if (name == "Spod" && SpodToggle.IsActive ()) {
				gearSpawnScript.TackleItems [i].SpawnItem = SpodToggle.isOn;
			} else if (name == "Marker" && MarkerToggle.IsActive ()) {
				gearSpawnScript.TackleItems [i].SpawnItem = MarkerToggle.isOn;
			} else if (name == "Baitboat") {
				gearSpawnScript.TackleItems [i].SpawnItem = true;
				if (AtomBaitBoatToggle.isOn) {
					BoatChosen = "Atom";
				} else if (MicroDogBaitBoatToggle.isOn) {
					BoatChosen = "MicroDog";
				} else if (BaitBoatNoneToggle.isOn) {
					BoatChosen = string.Empty;
					gearSpawnScript.TackleItems [i].SpawnItem = false;
				}
			} else if (name == "Bivvy") {
				gearSpawnScript.TackleItems [i].SpawnItem = true;
				if (CompactBivvyToggle.isOn) {
					BivvyChosen = "Compact";
				} else if (StashTitanBivvyToggle.isOn) {
					BivvyChosen = "Titan";
				}  else if (SoxSuperBrollyToggle.isOn) {
					BivvyChosen = "SuperBrolly";
				} else if (ArmorBivvyToggle.isOn) {
					BivvyChosen = "Armor";
				} else if (BivvyNoneToggle.isOn) {
					BivvyChosen = string.Empty;
					gearSpawnScript.TackleItems [i].SpawnItem = false;
				}
			} 
		}

		// The alarm and fish-care choices read isOn without checking IsActive, and the first
		// toggle that is on wins.
		if(SoxMicroToggle.isOn)
		{
			AlarmChosen = "Micro";
		}else if(DelsimToggle.isOn)
		{
			AlarmChosen = "Delsim";
		}else if(SattsToggle.isOn)
		{
			AlarmChosen = "sAATs";
		}

		if (MatToggle.isOn) {
			FishcareChosen = "Mat";
		} else if (CradleToggle.isOn) {
			FishcareChosen = "Cradle";
		}
		// Called after every chosen field has been updated, so the GUI sees this call's
		// selections.
		GameGui.ShowHideButtons (this);
	}
}
