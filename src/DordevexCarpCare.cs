/*
 * On enable it activates the mat or cradle model matching the fish-care choice in the scene's
 * DordevexEquipmentSelection. Any other value activates neither.
 */
using UnityEngine;

public class DordevexCarpCare : MonoBehaviour
{
	private DordevexEquipmentSelection EquipmentScript;
	public GameObject MatGameObject;
	public GameObject CradleGameObject;

	private void OnEnable()
	{
		this.EquipmentScript = Object.FindObjectOfType<DordevexEquipmentSelection>();
		if (this.EquipmentScript.FishcareChosen == "Mat")
		{
			this.MatGameObject.SetActive(true);
		}
		else if (this.EquipmentScript.FishcareChosen == "Cradle")
		{
			this.CradleGameObject.SetActive(true);
		}
	}
}
