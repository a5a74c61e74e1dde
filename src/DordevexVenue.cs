/*
 * Asset describing one venue. The name, description and species entries are used as localization
 * keys by the venue list, and the scene name, store id, images and flags are used alongside them.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class DordevexVenue : ScriptableObject {

	[BoxGroup("Venue Settings", true, true)]
	public string VenueName;
	[BoxGroup("Venue Settings", true, true)]
  public string VenueDescription;
  [BoxGroup("Venue Settings", true, true)]
  public string StoreId;
	[BoxGroup("Venue Settings", true, true)]
	public string VenueSceneName;
	[BoxGroup("Venue Settings", true, true)]
  public Sprite VenueImage;
  [BoxGroup("Venue Settings", true, true)]
  public Sprite CountryFlag;
  [BoxGroup("Venue Settings", true, true)]
  public bool Locked;

  [BoxGroup("Species", true, true)]
	public string[] Species;

  /// <summary>
  /// When false, the venue list shows its coming-soon text instead of the play, purchase and lock
  /// elements.
  /// </summary>
  [BoxGroup("Venue Settings", true, true)]
  public bool IsActive = true;
}
