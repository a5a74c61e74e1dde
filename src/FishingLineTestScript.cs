/*
 * Test driver that writes its own transform position into the scene's FishingLineRenderer, as
 * either the start or the end point. The end-point instance also animates the wind with Perlin
 * noise and ramps gravity and tension after a throw. It also draws IMGUI controls to tune the
 * wind, throw the end point from the start point, and rotate an object named "FishingRod".
 */
using UnityEngine;

public class FishingLineTestScript : MonoBehaviour
{
    private Vector3 m_lastMousePos;
    [SerializeField]
    private bool m_isStartPoint = true;

    private float m_windStrength = 3.00f;
    private float m_windPulseFrequency = 1.00f;

    private float m_repeatBtnMultiplier = 1.00f;

    /// <summary>
    /// Starting at -5 puts startup past the 3-second gravity ramp and the 2-second tension ramp.
    /// </summary>
    private float m_throwStartTime = -5;
    private float m_throwGravity = -10;

    private void Update()
    {
        // Looked up every frame, so the script needs a FishingLineRenderer in the scene.
        FishingLineRenderer flr = FindObjectOfType<FishingLineRenderer>();

        if (m_isStartPoint)
        {
            flr.StartPoint = transform.position;
        }
        else
        {
            flr.EndPoint = transform.position;
        }

        if (!m_isStartPoint)
        {
            // Perlin noise sampled along a diagonal gives a smoothly pulsing wind along
            // Vector3.back, scaled by strength.
            flr.Wind = Vector3.back * Mathf.PerlinNoise(Time.time * m_windPulseFrequency, Time.time * m_windPulseFrequency) * m_windStrength;
            // Lerp clamps its factor, so gravity goes from -10 (pulling up) at the throw to 9.81
            // three seconds later, and then stays there.
            flr.Gravity = Mathf.Lerp(m_throwGravity, 9.81f, (Time.time - m_throwStartTime) / 3f);
            if (Time.time - m_throwStartTime < 2)
            {
                // Tension falls from 1 to near 0 over two seconds and then keeps its last value.
                flr.Tension = 1f - (Time.time - m_throwStartTime) / 2;
            }
        }
    }

    private void OnGUI()
    {
        if (!m_isStartPoint)
        {
            if (GUILayout.RepeatButton("+ Wind Strength: " + m_windStrength.ToString("0.00")))
            {
                m_windStrength += m_repeatBtnMultiplier * Time.deltaTime;
            }
            if (GUILayout.RepeatButton("- Wind Strength: " + m_windStrength.ToString("0.00")))
            {
                m_windStrength -= m_repeatBtnMultiplier * Time.deltaTime;
            }
            if (GUILayout.RepeatButton("+ Wind Pulse Frequency: " + m_windPulseFrequency.ToString("0.00")))
            {
                m_windPulseFrequency += m_repeatBtnMultiplier * Time.deltaTime;
            }
            if (GUILayout.RepeatButton("- Wind Pulse Frequency: " + m_windPulseFrequency.ToString("0.00")))
            {
                m_windPulseFrequency -= m_repeatBtnMultiplier * Time.deltaTime;
            }

            if (Input.GetMouseButton(0))
            {
                // Holding the left mouse button speeds up the repeat buttons by 5 per second.
                // Releasing it resets the rate to 1.
                m_repeatBtnMultiplier += 5 * Time.deltaTime;
            }
            else
            {
                m_repeatBtnMultiplier = 1;
            }

            if (GUILayout.Button("Throw End Point"))
            {
                FishingLineRenderer flr = FindObjectOfType<FishingLineRenderer>();

                transform.position = flr.StartPoint;
                // This object needs a Rigidbody. The throw goes roughly up and along +x, with a
                // random direction jitter and strength.
                GetComponent<Rigidbody>().AddForce((new Vector3(2, 2, 0) + Random.insideUnitSphere) * Random.Range(50f, 400f));
                m_throwStartTime = Time.time;
            }

            GUILayout.Label("<b>Hold right mouse button to move the rod.</b>");

            if (Input.GetMouseButton(1))
            {
                Transform rod = GameObject.Find("FishingRod").transform;
                // A quarter degree per pixel. The rod pivots about a point 1.5 units behind it,
                // and LookAt then removes any roll.
                Vector3 mouseDelta = (Input.mousePosition - m_lastMousePos) * 0.25f;
                rod.RotateAround(rod.position - 1.5f * rod.forward, Vector3.up, mouseDelta.x);
                rod.RotateAround(rod.position - 1.5f * rod.forward, rod.right, -mouseDelta.y);
                rod.LookAt(rod.position + rod.forward, Vector3.up);
            }

            m_lastMousePos = Input.mousePosition;
        }
    }
}
