/*
 * On each enable it reads the bivvy name chosen in the scene's DordevexEquipmentSelection and
 * activates the matching model. Names must match exactly, and an unknown name activates none.
 * Nothing is deactivated.
 */
using UnityEngine;

public class DordevexBivvy : MonoBehaviour
{
	private DordevexEquipmentSelection EquipmentScript;
	public GameObject CompactGameObject;
	public GameObject TitanGameObject;
	public GameObject SuperBrolly;
	public GameObject ArmorGameObject;

	private void OnEnable()
	{
		this.EquipmentScript = Object.FindObjectOfType<DordevexEquipmentSelection>();
		if (this.EquipmentScript.BivvyChosen == "Compact")
		{
			this.CompactGameObject.SetActive(true);
		}
		else if (this.EquipmentScript.BivvyChosen == "Titan")
		{
			this.TitanGameObject.SetActive(true);
		}
		else if (this.EquipmentScript.BivvyChosen == "SuperBrolly")
		{
			this.SuperBrolly.SetActive(true);
		}
		else if (this.EquipmentScript.BivvyChosen == "Armor")
		{
			this.ArmorGameObject.SetActive(true);
		}
	}
}
