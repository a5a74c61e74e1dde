/*
 * On start, reads a colour index from PlayerPrefs and uses that ledColours entry to tint the flare
 * and, if one is set, the bobbin's emission.
 */
using UnityEngine;

public class setLedColour : MonoBehaviour {

    public string playprefsName;
    public Color[] ledColours;
    public ProFlare lightObject;
    private int colourIndex;
    public GameObject BobbinGameObject;

    // Use this for initialization
    void Start () {

        // A missing key reads as 0, so the first colour is used.
        colourIndex = PlayerPrefs.GetInt(playprefsName);
        lightObject.GlobalTintColor = ledColours[colourIndex];

        if (BobbinGameObject != null)
        {
            Renderer rend;

            rend = BobbinGameObject.GetComponent<Renderer>();
            rend.material.SetColor("_EmissionColor", ledColours[colourIndex]);
        }

    }
}
