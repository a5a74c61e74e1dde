/*
 * Serializable data for one simulated fish: species, size, hunger and confidence levels with their
 * rates and thresholds, water temperature, depth, current and hangout positions, per-area weights,
 * hookbait investigation odds, a confidence curve and a feeding flag.
 */
using UnityEngine;
using Combu;

[System.Serializable]
public class DordevexVirtualFish {

	public int SpeciesNumber;
	public string SpeciesName;
	public float SpeciesSize;
	public float CurrentHungerLevel;
	public float HungerRate;
	public float WaterTemperature;
	public float CurrentConfidenceLevel;
	public float CurrentDepth;
	public float HangoutRadius;
	public float ConfidenceRelocThreshold;
	public float ConfidenceThreshold;
  public float[] AreaWeights;
  public float[] investigateHookbaitOdds;
  public Vector3 CurrentPosition;
  public Vector3 HangoutPosition;
	public AnimationCurve ConfidenceCurve;
  public bool Feeding = false;
}
