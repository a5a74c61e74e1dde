/*
 * Previews a fish model's size. The size in ounces is turned into a weight string, and the scale
 * curve is evaluated at that size to set a uniform scale on the first child model. Update reruns
 * this whenever the size or the curve no longer matches the last values seen, and the Refresh
 * button runs it on demand.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class DordevexFishScaleSetup : MonoBehaviour
{
	[InfoBox("Fish Size in ounces")]
	[BoxGroup]
    [PropertyRange(1, 4800)]
	public int FishSize;

	[ReadOnly, HideLabel, DisplayAsString]
    public string fishWeight;

	public AnimationCurve scaleCurve;

    /// <summary>
    /// Starts at 0, and the size range begins at 1, so the first Update always rescales the fish.
    /// </summary>
    int oldFishSize;
    AnimationCurve oldScaleCurve;

    public GameObject fishToScale;

    void Start()
    {
        if (transform.childCount > 0)
        {
            // Only the first child is scaled; UpdateEverything relies on this being set.
            fishToScale = transform.GetChild(0).gameObject;
        }
        else
        {
            Debug.LogError("No fish model is a child! FIX IT!!");
        }
    }

    void Update()
    {
        if (FishSize != oldFishSize)
        {
            oldFishSize = FishSize;
            UpdateEverything();
        }

        if (scaleCurve != oldScaleCurve)
        {
            oldScaleCurve = scaleCurve;
            UpdateEverything();
        }
    }

	[Button ("Refresh", ButtonSizes.Small)]
    void UpdateEverything()
    {
        fishWeight = fishWeightConversion.convert(FishSize);
        // The curve's x axis is ounces; for example, a size of 4800 samples the curve at x = 4800
        // and uses that value for all three axes.
        float fishScale = scaleCurve.Evaluate(FishSize);
        fishToScale.transform.localScale = new Vector3(fishScale, fishScale, fishScale);
    }
}
