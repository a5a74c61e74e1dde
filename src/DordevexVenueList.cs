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
		Venues = Resources.LoadAll("Venues", typeof(DordevexVenue)).Cast<DordevexVenue>().OrderBy(go => go.VenueName).ToArray ();
    for (int i = 0; i < Venues.Length; i++) {
      ObjectListview.Add(Venues[i].VenueName);
      if (DoLog) {
        Debug.Log("Added " + Venues[i].VenueName + " to the list");
      }
    }
		ObjectListview.UpdateItems();
	}

	void Start () {
		ObjectListview.Select(0);
		PopulateData(0);
	}

	public void Selected() {
		PopulateData(ObjectListview.SelectedIndex);
	}

	void PopulateData(int num) {
		if (DoLog) {
      Debug.Log("Selected Index: " + num);
    }

		VenueImage.sprite = Venues[num].VenueImage;
    Flag.sprite = Venues[num].CountryFlag;
		VenueName.text = Venues[num].VenueName;
    VenueName.text = ScriptLocalization.Get(Venues[num].VenueName);
    VenueDescription.text = ScriptLocalization.Get(Venues[num].VenueDescription);
		string SpeciesList = string.Empty;
		for (int i = 0; i < Venues[num].Species.Length; i++) {
			if (i > 0) {
				SpeciesList += string.Format(", {0}", ScriptLocalization.Get(Venues[num].Species[i]));
			} else {
				SpeciesList += string.Format("{0}", ScriptLocalization.Get(Venues[num].Species[i]));
			}
		}
		VenueSpecies.text = SpeciesList;
		VenueLoadScript.LevelName = Venues[num].VenueSceneName;
		VenueLoadScript.VenueName = Venues[num].VenueName;

    if (DBManager.isPurchased(Venues[num].StoreId)) {
      Lock.gameObject.SetActive(false);
      PurchaseButton.SetActive(false);
      GoButton.SetActive(true);
    } else {
      Lock.gameObject.SetActive(true);
      GoButton.SetActive(false);
      PurchaseButton.SetActive(true);
    }

    if (!Venues[num].IsActive) {
      GoButton.SetActive(false);
      PurchaseButton.SetActive(false);
      Lock.gameObject.SetActive(false);
      ComingSoonText.gameObject.SetActive(true);
    } else {
      ComingSoonText.gameObject.SetActive(false);
    }
  }
}
