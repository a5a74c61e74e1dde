using UnityEngine;
using UnityEngine.UI;

public class DordevexMarkerInfo : MonoBehaviour
{
    public Text label;
    public float Depth; // Passed from child, meters
    public string Bottom; // Passed from child,

    // Update is called once per frame
    void Update ()
    {

        var DepthFT = Depth * 3.28084f;
        label.text = string.Format("Bottom: {0}   Depth: {1}ft",Bottom, DepthFT.ToString("F1"));
    }
}
