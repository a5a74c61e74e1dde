/*
 * Each time it is enabled, shows only the alarm model named by
 * DordevexEquipmentSelection.AlarmChosen and moves the shared light to that model's light
 * position. HideAll runs first, so if the name matches none of the three options, every model
 * stays hidden and the light keeps its place.
 */
using UnityEngine;

public class DordevexAlarm : MonoBehaviour
{
    DordevexEquipmentSelection EquipmentScript;
    public GameObject MicroGameObject;
    public GameObject DelsimGameObject;
    public GameObject SattsGameObject;
   
    public GameObject MicroLightPos;
    public GameObject DelsimLightPos;
    public GameObject SaatsLightPos;
    
    public GameObject Light;

    void OnEnable()
    {
        HideAll();
        EquipmentScript = FindObjectOfType<DordevexEquipmentSelection>();
        // The names are compared exactly, including case, so "sAATs" must match that spelling.
        if (EquipmentScript.AlarmChosen == "Micro")
        {
            MicroGameObject.SetActive(true);
            Light.transform.position = MicroLightPos.transform.position;
        }
        else if (EquipmentScript.AlarmChosen == "Delsim")
        {
            DelsimGameObject.SetActive(true);
            Light.transform.position = DelsimLightPos.transform.position;
        }
        else if (EquipmentScript.AlarmChosen == "sAATs")
        {
            SattsGameObject.SetActive(true);
            Light.transform.position = SaatsLightPos.transform.position;
        }
    }

    void HideAll()
    {
        MicroGameObject.SetActive(false);
        DelsimGameObject.SetActive(false);
        SattsGameObject.SetActive(false);
    }

}
