/*
 * Builds a selectable venue list from every venue asset in Resources/Venues, sorted by name. For
 * the chosen venue it fills the image, flag, localized name, description and species. It hands the
 * scene and venue names to the load script and shows either play or purchase controls depending on
 * the store purchase state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using Sirenix.OdinInspector;
using UnityEngine.SocialPlatforms;
using Combu;
using I2.Loc;
using SIS;

public class DordevexVenueList : MonoBehaviour {

	public bool DoLog;

	public Image VenueImage;
	public Image Flag;
	public Image Lock;
	public Text VenueName;
	public Text VenueDescription;
	public Text VenueSpecies;
	public Text ComingSoonText;
	Object[] objects;
	public DordevexVenue[] Venues;
	public GameObject ButtonGameObject;
	public ListView ObjectListview;
	public DordevexLoadVenueLoad VenueLoadScript;
	public GameObject GoButton;
  public GameObject PurchaseButton;
  public DordevexPanelManager PanelManager;

  void Awake() {
		// Sorting happens before the list is filled, so a list index is also an index into Venues.
		Venues = Resources.LoadAll("Venues", typeof(DordevexVenue)).Cast<DordevexVenue>().OrderBy(venue => venue.VenueName).ToArray ();
    for (int i = 0; i < Venues.Length; i++) {
      ObjectListview.Add(Venues[i].VenueName);
      if (DoLog) {
        Debug.Log("Added " + Venues[i].VenueName + " to the list");
      }
    }
		ObjectListview.UpdateItems();
	}

	void Start () {
		// Assumes at least one venue was loaded.
		ObjectListview.Select(0);
		PopulateData(0);
	}

	public void Selected() {
		PopulateData(ObjectListview.SelectedIndex);
	}

	void PopulateData(int index) {
		if (DoLog) {
      Debug.Log("Selected Index: " + index);
    }

		VenueImage.sprite = Venues[index].VenueImage;
    Flag.sprite = Venues[index].CountryFlag;
		VenueName.text = Venues[index].VenueName;
    // Replaces the raw name set just above with its localized text.
    VenueName.text = ScriptLocalization.Get(Venues[index].VenueName);
    VenueDescription.text = ScriptLocalization.Get(Venues[index].VenueDescription);
		string SpeciesList = string.Empty;
		// Joins the localized species with commas; for example, "Carp" and "Tench" give "Carp,
		// Tench".
		for (int i = 0; i < Venues[index].Species.Length; i++) {
			if (i > 0) {
				SpeciesList += string.Format(", {0}", ScriptLocalization.Get(Venues[index].Species[i]));
			} else {
				SpeciesList += string.Format("{0}", ScriptLocalization.Get(Venues[index].Species[i]));
			}
		}
		VenueSpecies.text = SpeciesList;
		VenueLoadScript.LevelName = Venues[index].VenueSceneName;
		VenueLoadScript.VenueName = Venues[index].VenueName;

    // Purchase is checked by the venue's store id. A purchased venue shows Go, and an unpurchased
    // one shows the lock and the purchase button.
    if (DBManager.isPurchased(Venues[index].StoreId)) {
      Lock.gameObject.SetActive(false);
      PurchaseButton.SetActive(false);
      GoButton.SetActive(true);
    } else {
      Lock.gameObject.SetActive(true);
      GoButton.SetActive(false);
      PurchaseButton.SetActive(true);
    }

    // Checked last, so an inactive venue hides Go, purchase and lock whatever its purchase state.
    if (!Venues[index].IsActive) {
      GoButton.SetActive(false);
      PurchaseButton.SetActive(false);
      Lock.gameObject.SetActive(false);
      ComingSoonText.gameObject.SetActive(true);
    } else {
      ComingSoonText.gameObject.SetActive(false);
    }
  }
}
