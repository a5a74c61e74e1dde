using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;

public class DordevexFishRecords : MonoBehaviour 
{
	public Text RecordsText;
	public bool DoLog = true;
	public string[] SpeciesNames = new string[] {"Common Carp", "Mirror Carp", "Grass Carp", "Ghost Koi", "Catfish",
												"Sturgeon", "Pike", "Perch",
												"Bream", "Tench", "Zander", "Roach", 
												"Rudd", "Barbel", "Chub", "Grayling", "Golden Tench",
												"Rainbow Trout", "Eel", "Crucian Carp"};	// All the fish species in the game
    public int[] SpeciesRecords;
    string RecordsString = string.Empty;													// Empty string for record text
	public GameObject ButtonPrefab;
	public Transform ButtonParent;
	public string NotCaughtText = "Never Caught";
	public DordevexDisplayLeaderboard Leaderboard;
    public List<int> newWeights;

    void Start ()
    {
		GetNames ();
		GetRecords ();
		LoadData ();
    }

	/// <summary>
	/// Gets the names of the species and saves them to PlayerPrefs if there are none or they are different to what's saved.
	/// </summary>
	public void GetNames ()
	{
		if (!PlayerPrefs.HasKey ("Species Names"))
		{
			PlayerPrefsX.SetStringArray ("Species Names", SpeciesNames);

			if (DoLog)
			{
				Debug.Log ("No Data found. Saving Species Names");
			}
		}
		else
		{
			string[] SavedSpeciesNames = PlayerPrefsX.GetStringArray ("Species Names");

			bool validData = CheckSpeciesArrays (SavedSpeciesNames);
			if (!validData)
			{
				PlayerPrefsX.SetStringArray ("Species Names", SpeciesNames);

				if (DoLog)
				{
					Debug.Log ("Saved data different! Saving Species Names");
				}
			}
			else
			{
				if (DoLog)
				{
					Debug.Log ("Species Name Data found.");
				}
			}
		}
	}

    /// <summary>
    /// Gets the records of the Players catches and saves them to PlayerPrefs if there are none or they are different to what's saved.
    /// </summary>
    public void GetRecords()
    {
        if (!PlayerPrefs.HasKey ("Species Records"))
		{
            SpeciesRecords = new int[SpeciesNames.Length];  // Need to set all the results as 0 (weights) first
            PlayerPrefsX.SetIntArray("Species Records", SpeciesRecords);                             // Save them

            if (DoLog)
            {
                Debug.Log("No Data found. Saving Species Records"); // Saving these stops errors when loading
            }
        }
        else
        {
			// Records
            SpeciesRecords = PlayerPrefsX.GetIntArray("Species Records"); // Get the records and save them to a new array

            if (DoLog)
            {
                Debug.Log("Species Record Data found.");
            }

			// Check length to see if new fish have been added
            if (SpeciesRecords.Length != SpeciesNames.Length)
            {
                newWeights = new List<int>(SpeciesNames.Length);		// Build a new list so we can add species without deleting all the records

				for (int i = 0; i < SpeciesNames.Length; i++)
				{
					if (i < SpeciesRecords.Length)
					{
						newWeights.Insert (i, SpeciesRecords [i]);		// Keep the records we already have saved
					}
					else
					{
						newWeights.Insert (i, 0);						// Add empty records for the new species
					}
				}

				SpeciesRecords = newWeights.ToArray ();									// Convert it back into an Array
                PlayerPrefsX.SetIntArray("Species Records", SpeciesRecords);			// Save it to PlayerPrefs

                if (DoLog)
                {
                    Debug.Log("Species Records Data adjusted for new species.");
                }
            }
        }
    }

	/// <summary>
	/// Compares the name arrays.
	/// </summary>
	/// <returns><c>true</c>, if data was valid, <c>false</c> otherwise.</returns>
	/// <param name="SavedNames">The species names saved in PlayerPrefs.</param>
	bool CheckSpeciesArrays (string[] SavedNames)
	{
		if (SavedNames.Length != SpeciesNames.Length)
		{
			return false;
		}

		for (int i = 0; i < SavedNames.Length; i++)
		{
			if (SavedNames [i] != SpeciesNames [i])
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Loads the UI.
	/// </summary>
	public void LoadData()
	{
		// Uses names. Need to loop round the names then set each names points

		for (int i = 0; i < SpeciesNames.Length; i++) // Then for each one, check if it has a record
		{
            if (SpeciesRecords[i] == 0)  // If it's zero, the species has never been caught. Set it's name to never caught to be the whole string
			{
				GameObject button = Instantiate (ButtonPrefab, ButtonParent);
				DordevexSpeciesButton script = button.GetComponent<DordevexSpeciesButton> ();
                script.ButtonText.text = string.Format("{0} - {1}", ScriptLocalization.Get(SpeciesNames[i]), ScriptLocalization.Get(NotCaughtText)); // Sets X Species as - Never Caught 
				script.Species = SpeciesNames [i];
				script.Leaderboard = Leaderboard;

			} 
			else // Else this fish has been caught at least once. Display the record capture
			{
				GameObject button = Instantiate (ButtonPrefab, ButtonParent);
				DordevexSpeciesButton script = button.GetComponent<DordevexSpeciesButton> ();
                string WeightText = fishWeightConversion.convert(SpeciesRecords[i]);
                script.ButtonText.text = string.Format("{0} - {1}", ScriptLocalization.Get(SpeciesNames[i]), WeightText);
				script.Species = SpeciesNames [i];
				script.Leaderboard = Leaderboard;
			} 
			
		}
	}
}
