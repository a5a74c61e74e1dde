/*
 * Serializable entry naming a species prefab, how many to spawn, and whether enabled.
 */
using UnityEngine;

[System.Serializable]
public class DordevexFishSchool 
{
	public string name;
	public GameObject SpeciesPrefab;
	public int AmountToSpawn;
	public bool Enabled;

	public override string ToString ()
	{
		return name;
	}
}
