using UnityEngine;
using DynamicFogAndMist;

public class DordevexSetFogColour : MonoBehaviour
{
    private DynamicFog Fog;

    // Use this for initialization
    void Start()
    {
        Fog = GetComponent<DynamicFogAndMist.DynamicFog>();
    }

    // Update is called once per frame
    void Update()
    {
        Fog.color = TOD_Sky.Instance.FogColor;
        Fog.color2 = TOD_Sky.Instance.FogColor;
    }
}
