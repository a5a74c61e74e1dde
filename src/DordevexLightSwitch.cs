/*
 * Each frame, keeps this light on only while its camera is enabled and the scene's camera manager
 * has TorchOn set.
 */
using UnityEngine;

public class DordevexLightSwitch : MonoBehaviour
{
    public Camera cam;
    public Light light;

    DordevexCameraManager camManager;

    void Start()
    {
        camManager = FindObjectOfType<DordevexCameraManager>();

        if (camManager == null)
        { 
        Debug.LogError("Error: Cannot Find Camera Manager in scene!");
        }
    }

    void Update()
    {
        if (cam.enabled)
        {
            // TorchOn is read only while cam is enabled; a disabled camera forces the light off
            // whatever the flag says.
            if (camManager.TorchOn)
            {
                light.enabled = true;
            }
            else
            {
                light.enabled = false;
            }
        }
        else
        { 
            light.enabled = false;
        }
    }
}
