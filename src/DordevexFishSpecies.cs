/*
 * Defines a per-species asset created from the DORDEVEX menu. It holds a size-to-scale curve,
 * feeding preferences, swim and fighting traits, and the prefabs that represent the species. The
 * BoxGroup order values 0–3 lay the inspector out as size, food, physical, then other settings. It
 * only stores data.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System;

[CreateAssetMenu(fileName = "", menuName = "DORDEVEX/Fish Species")]
public class DordevexFishSpecies : ScriptableObject 
{
	[BoxGroup("Size Settings", true, true, 0), InfoBox("This is the scale of the model for the size of fish in ounces")]
	public AnimationCurve SpeciesScaleCurve;

	[BoxGroup("Food Settings", true, true, 1)]
	public bool HuntsFish;
	[BoxGroup("Food Settings", true, true, 1)]
	public bool EatsFish;
	[BoxGroup("Food Settings", true, true, 1)]
	public bool EatsNonFish = true;
	[BoxGroup("Food Settings", true, true, 1), InfoBox ("A curve that sets when the fish feeds. In daylight (1) or darkness (0)")]
	public AnimationCurve FeedingTimeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
	[Range(0f, 1f), BoxGroup("Food Settings", true, true, 1), InfoBox ("Below are the odds the species will choose that food type. 1 being the most likely"), Title ("Food area odds")]
	public float WeedOdds = 0.5f;
	[Range(0f, 1f), BoxGroup("Food Settings", true, true, 1)]
	public float CoverOdds = 0.5f;
	[Range(0f, 1f), BoxGroup("Food Settings", true, true, 1)]
	public float GravelOdds = 0.5f;
	[Range(0f, 1f), BoxGroup("Food Settings", true, true, 1)]
	public float SiltOdds = 0.5f;
	[Range(0f, 1f), BoxGroup("Food Settings", true, true, 1)]
	public float LoosefeedOdds = 0.5f;
	[Range(0f, 1f), BoxGroup("Food Settings", true, true, 1)]
	public float HookbaitOdds = 0.5f;

	[BoxGroup("Physical Settings", true, true, 2), InfoBox ("Preferred swim depth range. 0 = surface, 1 = bottom"), MinMaxSlider (0, 1, true)]
	public Vector2 SwimDepth = new Vector2 (0f, 1f);

	[BoxGroup("Physical Settings", true, true, 2), Range (0.1f, 10), InfoBox("How strong the fish is when pulling")]
	public float Strength = 5f;

	[BoxGroup("Physical Settings", true, true, 2), Range (0.1f, 10), InfoBox ("How often the fish changes direction")]
	public float Erraticness = 5f;

	[BoxGroup("Physical Settings", true, true, 2), Range (0.1f, 10), InfoBox ("How fast the fish can swim")]
	public float Speed = 5f;

	[BoxGroup("Physical Settings", true, true, 2), Range (0.1f, 10), InfoBox ("How fast the fish gets tired")]
	public float Stamina = 5f;

	[Required("Add at least one fish prefab or it will not work!"), BoxGroup("Other Settings", true, true, 3), InfoBox ("Place all the fish prefabs for this species")]
	public GameObject[] SpeciesPrefabs;
}
