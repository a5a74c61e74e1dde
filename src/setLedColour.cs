using UnityEngine;

public class setLedColour : MonoBehaviour {

    public string playprefsName;
    public Color[] ledColours;
    public ProFlare lightObject;
    private int num;
    public GameObject BobbinGameObject;

    // Use this for initialization
    void Start () {

        num = PlayerPrefs.GetInt(playprefsName);
        lightObject.GlobalTintColor = ledColours[num];

        if (BobbinGameObject != null)
        {
            Renderer rend;

            rend = BobbinGameObject.GetComponent<Renderer>();
            rend.material.SetColor("_EmissionColor", ledColours[num]);
        }

    }
}
