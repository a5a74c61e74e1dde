/*
 * When enabled, shows only the bait boat model named by DordevexEquipmentSelection.BoatChosen,
 * matched exactly against "Atom" or "MicroDog". Any other name leaves both models hidden.
 */
using UnityEngine;

public class DordevexBaitBoatSelection : MonoBehaviour
{
    public GameObject AtomGameObject;
    public GameObject MicroSimGameObject;
    DordevexEquipmentSelection EquipmentScript;

    private void OnEnable()
    {
        EquipmentScript = FindObjectOfType<DordevexEquipmentSelection>();
        AtomGameObject.SetActive(false);
        MicroSimGameObject.SetActive(false);
        if (EquipmentScript.BoatChosen == "Atom")
        {
            AtomGameObject.SetActive(true);
        }
        else if (EquipmentScript.BoatChosen == "MicroDog")
        {
            MicroSimGameObject.SetActive(true);
        }
    }
}
