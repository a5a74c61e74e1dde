/*
 * Shows a floating depth label over a given object with the bl_UHTUtils HUD text system.
 * DisplayText creates the white text with no movement or fade, and Update rewrites it each frame
 * from Depth until the component is disabled.
 */
using UnityEngine;

public class DordevexMarkerFloat : MonoBehaviour
{
    public float Depth;
    public string text;
    bool updateText;
    HUDTextInfo info;
    public int Size = 10;

    void OnEnable()
    {
        
    }

    public void DisplayText(GameObject FloatObject)
    {
        // The HUD text starts with the current text value; Update changes it only after this
        // method has set updateText.
        info = new HUDTextInfo(FloatObject.transform, text);//create new info
        info.Color = Color.white;
        info.Size = Size;
        info.FadeSpeed = 0;
        info.Speed = 0;

        bl_UHTUtils.GetHUDText.NewText(info);

        updateText = true;


    }

    void OnDisable()
    {
        updateText = false;
    }

    // Update is called once per frame
    void Update ()
    {
        if (updateText == true)
        {
            // Depth is in meters and shown in feet to one decimal; e.g. 2 m gives 6.56168 and
            // prints as "Depth: 6.6ft".
            var DepthFT = Depth * 3.28084f;
            text = string.Format("Depth: {0}ft", DepthFT.ToString("F1"));

            info.Text = text;

        }
    }
}
