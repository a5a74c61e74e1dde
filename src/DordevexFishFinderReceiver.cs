/*
 * Shows a water depth on a UI label and pushes depth and area point lists into two graph series.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexFishFinderReceiver : MonoBehaviour
{
    public Text DepthLabel;

    public float WaterDepth;

    public WMG_Series DepthSeries;
    public WMG_Series AreaSeries;
	// Use this for initialization
	void Start ()
	{
	}

    public void ConvertAndDisplayDepth(float Depth)
    {
        // Drops the first character of the default text, so a depth of -3.5 shows as "3.5 ft".
        DepthLabel.text = $"{Depth.ToString().Remove(0, 1)} ft";
    }

    public void UpdateDepthDisplay(Vector2[] DepthData, Vector2[] AreaData)
    {
        DepthSeries.pointValues.SetList(DepthData);
        AreaSeries.pointValues.SetList(AreaData);
    }
}
