/*
 * A ScriptableObject asset describing one bait, created from the "Dordevex/Bait" asset menu. Odin
 * BoxGroup attributes arrange its fields into "Details" and "Bait Values" groups in the inspector.
 * The nested enums classify the bait's kind and how it floats.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "Bait", menuName = "Dordevex/Bait")]
public class DordevexBaitItem : ScriptableObject
{
    [BoxGroup("Details")]
    public string Name;
    [BoxGroup("Details")]
    public string CompanyName;
    [BoxGroup("Details")]
    public string Description;
    [BoxGroup("Details")]
    public BaitType baitType;
    [BoxGroup("Details")]
    public BuoyancyType buoyancyType;
    [InfoBox("size in mm", InfoMessageType.Info)]
    [Range(1, 200)]
    [BoxGroup("Details")]
    public float baitSize;
    [BoxGroup("Details")]
    public int Quantity;
    [BoxGroup("Details")]
    public bool NeverRunsOut;
    [BoxGroup("Details")]
    public Image CompanyImage;
    [BoxGroup("Details")]
    public Image BaitImage;
    [BoxGroup("Details")]
    public GameObject ObjectToSpawn;
    /// <summary>
    /// Each attribute value is limited to 0..100 in the inspector; the same range applies to every
    /// field in this group.
    /// </summary>
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Bitter;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Blood;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Citrus;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Fish;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Hardness;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Movement;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Protein;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Sight;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Smell;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Sour;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Spicy;
    [BoxGroup("Bait Values", true, true, 1), Range(0.0f, 100f)]
    public float Sweet;

    /// <summary>
    /// Broad category of the bait, stored in baitType.
    /// </summary>
    public enum BaitType
    {
        Processed,
        Natural,
        Insect,
        Fish
    }

    /// <summary>
    /// How the bait sits in the water, stored in buoyancyType.
    /// </summary>
    public enum BuoyancyType
    {
        Sinking,
        Wafter,
        Popup,
        Floating,
    }

}
