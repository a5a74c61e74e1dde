// Stand-in for the orbit camera: it orbits its target at a distance; a focus moves it to the focus distance and
// ending the focus brings it back (nothing is drawn).
using UnityEngine;

public class UltimateOrbitCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 5f;
    float unfocusedDistance = -1f;

    public void DoFocus(float focusDistance)
    {
        if (unfocusedDistance < 0f) unfocusedDistance = distance;
        distance = focusDistance;
    }

    public void EndFocus()
    {
        if (unfocusedDistance >= 0f) distance = unfocusedDistance;
        unfocusedDistance = -1f;
    }

    void LateUpdate()
    {
        if (target != null) transform.position = target.position - transform.forward * distance;
    }
}
