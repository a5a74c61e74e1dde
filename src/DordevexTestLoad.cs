/*
 * Loads every fish species asset under Resources/FishSpecies. It keeps the one whose asset name is
 * "Tench", and the last match wins if several share it.
 */
using UnityEngine;
using System.Linq;

public class DordevexTestLoad : MonoBehaviour {

  public DordevexFishSpecies[] fishSpecies;
  public DordevexFishSpecies FishSpeciesData;
  // Use this for initialization
  void Start () {
    fishSpecies = Resources.LoadAll("FishSpecies", typeof(DordevexFishSpecies)).Cast<DordevexFishSpecies>().ToArray ();

    for (int i = 0; i < fishSpecies.Length; i++) {
      if (fishSpecies[i].name == "Tench") {
        FishSpeciesData = fishSpecies[i];
      }
    }
  }
}
