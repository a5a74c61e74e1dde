/*
 * Fills the catch summary card with the species, the weight formatted by fishWeightConversion and
 * the in-game date and time from the TOD_Sky cycle. The angler name and platform line are
 * refreshed on each enable. A saved StartTime of "0,0" marks real-time mode. Otherwise the
 * platform line gets " (nrt)".
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexCatchDetails : MonoBehaviour
{
	public Text SpeciesText;
	public Text WeightText;
	public Text AnglerText;
	public Text DateText;
	public Text PlatformText;
	private TOD_Sky sky;
	public bool IsRealTime = false;
	private void Awake()
	{
		this.sky = Object.FindObjectOfType<TOD_Sky>();
		if (this.sky == null)
		{
			Debug.LogError("Sky not found in Catch Details script");
		}
		// Awake runs before OnEnable, so IsRealTime is known before GetPlatform writes the line.
		if (PlayerPrefs.GetString("StartTime") == "0,0")
		{
			IsRealTime = true;
		}

	}

	private void OnEnable()
	{
		if (PlayerPrefs.HasKey("Player Name"))
		{
			this.AnglerText.text = string.Format("Angler: {0}", PlayerPrefs.GetString("Player Name"));
		}
		this.GetPlatform();
	}

	public void SetData(string species, int weight)
	{
		this.SpeciesText.text = species;
		this.WeightText.text = fishWeightConversion.convert(weight);
		// Order is day number, full month name, year, then the long time string, all from the
		// sky's cycle rather than the device clock.
		this.DateText.text = string.Format("{0} {1} {2}  {3}", new object[]
		{
			this.sky.Cycle.DateTime.Day,
			this.sky.Cycle.DateTime.ToString("MMMM"),
			this.sky.Cycle.DateTime.Year,
			this.sky.Cycle.DateTime.ToLongTimeString()
		});
	}

	private void GetPlatform()
	{
		// Only Android and iOS write the platform line. On other platforms the text keeps whatever
		// it already held.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (IsRealTime)
			{
				this.PlatformText.text = "Running on Android";
			}
			else
			{
				this.PlatformText.text = "Running on Android (nrt)";
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (IsRealTime)
			{
				this.PlatformText.text = "Running on iOS";
			}
			else
			{
				this.PlatformText.text = "Running on iOS (nrt)";
			}
		}
	}
}
