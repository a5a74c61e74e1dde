/*
 * Each frame, sets the water material's reflection strength from the sky's lerp value. When
 * UseCubemap is set, it also periodically renders the sky into targetTexture and assigns that as
 * the reflection texture.
 */
using UnityEngine;

public class DordevexWaterReflection : MonoBehaviour
{

    public bool UseCubemap;
    public Vector2 reflectVal = new Vector2(0f, 0.3f);
    public float LerpVal;
    private Cubemap map;
    public RenderTexture targetTexture;
    public Material mat;

    public float initialDelay = 3f;
    public float timeBetween = 360f; //6 mins

    void Start()
    {
        mat = GetComponent<Renderer>().material;
        if (UseCubemap) {
            vp_Timer.In(initialDelay, RenderCubeMap);
        }
    }

    void Update()
    {
        LerpVal = TOD_Sky.Instance.LerpValue;
        // Mathf.Lerp clamps its factor, and with the default range a LerpValue of 0.5 gives 0.15.
        mat.SetFloat("_ReflectPower", Mathf.Lerp(reflectVal.x, reflectVal.y, LerpVal));
    }

    void RenderCubeMap()
    {
        TOD_Sky.Instance.RenderToCubemap(targetTexture);      
        mat.SetTexture("_Reflection", targetTexture);
        vp_Timer.In(timeBetween, RenderCubeMap);
    }
}
