/*
 * Draws a fishing line from a start point to an end point as a two-node Bezier curve, sampled into
 * a LineRenderer. Start creates the spline on a new game object and loads two physics bodies from
 * Resources, joined by a spring joint and a configurable joint. FixedUpdate pins one body to the
 * start point and pushes the other with gravity and wind, so the lagging body bends the start of
 * the curve. LateUpdate rebuilds the spline and then samples it into line vertices. When the line
 * crosses the water level, the curve ends where the straight start-to-end segment meets the water,
 * and vertices near the surface are pulled onto it. Tension blends the physics-driven slack shape
 * toward a straight, taut one.
 */
using TerrainRiverbedTools.Splines;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class FishingLineRenderer : MonoBehaviour
{
    [SerializeField]
    private float m_waterYPosition;

    #region Line Renderer

    private LineRenderer m_renderer;
    private BezierComplex m_spline;

    [SerializeField]
    private string m_startPointBodyPrefab = "FishingLineStartPoint";
    [SerializeField]
    private string m_startHandleBodyPrefab = "FishingLineStartHandle";
    private Rigidbody m_startPointBody;
    private Rigidbody m_startHandleBody;

    [SerializeField]
    private float m_divisionSize = 0.3f;
    [Range(0, 1), SerializeField]
    private float m_tension = 0.5f;
    public float DivisionSize { get { return m_divisionSize; } set { m_divisionSize = value; } }
    public float Tension { get { return m_tension; } set { m_tension = value; } }

    #endregion

    #region Physics

    [SerializeField]
    private float m_gravity = 9.81f;
    [SerializeField]
    private Vector3 m_wind = Vector3.zero;

    public float Gravity { get { return m_gravity; } set { m_gravity = value; } }
    public Vector3 Wind { get { return m_wind; } set { m_wind = value; } }
    public float WaterYPosition { get { return m_waterYPosition; } set { m_waterYPosition = value; } }

    #endregion

    #region Spline Points

    [SerializeField]
    private Vector3 m_startPoint = -Vector3.forward;
    [SerializeField]
    private Vector3 m_endPoint = Vector3.forward;
    public Vector3 StartPoint { get { return m_startPoint; } set { m_startPoint = value; } }
    public Vector3 EndPoint { get { return m_endPoint; } set { m_endPoint = value; } }

    [Range(0.001f, 1), SerializeField]
    private float m_startWeight = 0.4f;
    [Range(0.001f, 1), SerializeField]
    private float m_endWeight = 0.25f;

    [SerializeField, Range(0, 1)]
    private float m_gravityWeight = 0.5f;
    [SerializeField, Range(0, 5)]
    private float m_windWeightStart = 1.5f;
    [SerializeField, Range(0, 1)]
    private float m_windWeightEnd = 0.2f;

    [SerializeField]
    private float m_waterStickLimit = 0.75f;
    [SerializeField, Range(0.001f, 1)]
    private float m_waterStickSmoothness = 0.75f;

    [SerializeField, Range(0.001f, 10)]
    private float m_startHandleStiffness = 5;
    [SerializeField]
    private float m_waterPointInertia = 0.75f;

    /// <summary>
    /// Starts at -1 so the first frame always sets the renderer's positionCount.
    /// </summary>
    private int m_vertexCount = -1;
    /// <summary>
    /// float.MaxValue marks that no water point has been computed yet, so the first crossing snaps
    /// to its point instead of smoothing toward it from far away.
    /// </summary>
    private Vector3 m_waterPoint = Vector3.one * float.MaxValue;
    private Vector3 m_waterPointV = Vector3.zero;

    #endregion

    private void Start()
    {
        m_renderer = GetComponent<LineRenderer>();
        if (m_renderer == null)
        {
            Debug.LogError("FishingLineRenderer: no LineRenderer component is attached to this game object!");
            enabled = false;
        }

        GameObject splineGO = new GameObject("spline");
        m_spline = splineGO.AddComponent<BezierSpline>().Bezier;

        // Both nodes and handlesB[0] and handlesA[1] are overwritten by UpdateSpline every frame.
        m_spline.InsertNode(0, m_startPoint, m_endPoint, m_endPoint);
        m_spline.InsertNode(1, m_endPoint, m_startPoint, m_startPoint);

        // The prefab names are Resources paths, and each instance needs a Rigidbody because
        // FixedUpdate and UpdateSpline use both bodies.
        m_startPointBody = Instantiate(Resources.Load<GameObject>(m_startPointBodyPrefab)).GetComponent<Rigidbody>();
        m_startHandleBody = Instantiate(Resources.Load<GameObject>(m_startHandleBodyPrefab)).GetComponent<Rigidbody>();

        // The joints link the two bodies to each other, so the handle body trails behind the
        // pinned start body.
        SpringJoint sj = m_startPointBody.GetComponent<SpringJoint>();
        if (sj != null)
        {
            sj.connectedBody = m_startHandleBody;
        }
        else
        {
            Debug.LogError("FishingLineRenderer: could not find a SpringJoint component attached to the '" + m_startPointBodyPrefab + "' prefab!");
        }

        ConfigurableJoint cj = m_startHandleBody.GetComponent<ConfigurableJoint>();
        if (cj != null)
        {
            cj.connectedBody = m_startPointBody;
        }
        else
        {
            Debug.LogError("FishingLineRenderer: could not find a ConfigurableJoint component attached to the '" + m_startHandleBodyPrefab + "' prefab!");
        }
    }

    private void FixedUpdate()
    {
        // Set directly every physics step, so the start body follows the start point exactly while
        // the joints pull the handle body after it.
        m_startPointBody.position = m_startPoint;

        // VelocityChange ignores mass. With defaults this adds 9.81 * 0.5 = 4.905 downward per
        // step plus 1.5 times the wind. The drag values grow with stiffness, e.g. stiffness 5
        // gives drag 3 and angular drag 5.
        Vector3 velocity = m_gravity * m_gravityWeight * Vector3.down;
        velocity += m_wind * m_windWeightStart;

        m_startHandleBody.AddForce(velocity, ForceMode.VelocityChange);
        m_startHandleBody.drag = 0.6f * m_startHandleStiffness;
        m_startHandleBody.angularDrag = m_startHandleStiffness;
    }

    private void LateUpdate()
    {
        // The spline must be rebuilt first because the line points are sampled from it.
        UpdateSpline();
        UpdateLineRendererPoints();
    }

    private void UpdateSpline()
    {
        // Update spline, carry it to water surface if we're under the surface.
        m_spline.nodes[0] = m_startPoint;

        Vector3 diff = m_endPoint - m_startPoint;
        // Applies only when the start is above the water and the end is at or below it, so diff.y
        // is negative and the division cannot be by zero.
        if (m_startPoint.y > m_waterYPosition && m_endPoint.y <= m_waterYPosition)
        {
            // Moves along the chord until the height reaches the water. Example: start (0,2,0),
            // end (4,-2,0), water 0 gives diff (4,-4,0), fraction 2/4 = 0.5, and a water point of
            // (2,0,0).
            Vector3 tmpWaterPoint = m_startPoint + diff * ((m_startPoint.y - m_waterYPosition) / Mathf.Abs(diff.y));
            if (m_waterPoint.x != float.MaxValue)
            {
                // The smoothing time shrinks as tension rises, so a taut line tracks the crossing
                // closely and a slack one lags behind it.
                m_waterPoint = Vector3.SmoothDamp(m_waterPoint, tmpWaterPoint, ref m_waterPointV, m_waterPointInertia * (1 - m_tension));
            }
            else
            {
                m_waterPoint = tmpWaterPoint;
            }
        }
        else
        {
            // Once this runs the sentinel is gone, so a later crossing smooths from the end point
            // instead of snapping.
            m_waterPoint = m_endPoint;
        }

        m_spline.nodes[1] = m_waterPoint;

        diff = m_waterPoint - m_startPoint;
        // Before sag, the handles lie along the chord: the start handle points forward by 0.4 of
        // its length and the end handle points back by 0.25.
        Vector3 handleStart = diff * m_startWeight;
        float handleStartMagnitude = handleStart.magnitude;
        Vector3 handleEnd = -diff * m_endWeight;
        float handleEndMagnitude = handleEnd.magnitude;

        if (m_tension < 1)
        {
            float invTension = 1 - m_tension;

            // Slack (1 - tension) tilts both handles down and along the wind, in proportion to
            // their own length.
            handleStart += invTension * Vector3.down * m_gravity * handleStart.magnitude * m_gravityWeight;
            handleEnd += invTension * Vector3.down * m_gravity * handleEnd.magnitude * m_gravityWeight;

            handleStart += invTension * m_wind * handleStart.magnitude * m_windWeightEnd;
            handleEnd += invTension * m_wind * handleEnd.magnitude * m_windWeightEnd;
            // Keeps the end handle from pointing below the water point, so the curve approaches
            // the surface from above.
            handleEnd.y = Mathf.Max(0.0f, handleEnd.y);

            // Restores the pre-sag lengths, so gravity and wind only change the handle directions.
            handleStart *= handleStartMagnitude / handleStart.magnitude;
            handleEnd *= handleEndMagnitude / handleEnd.magnitude;
        }

        m_spline.handlesA[1] = m_waterPoint + handleEnd;
        // At tension 0 the start handle follows the physics body's offset, scaled by 5 and the
        // start weight. At tension 1 it is the computed handle.
        m_spline.handlesB[0] = Vector3.Lerp(m_startPoint + (m_startHandleBody.position - m_startPoint) * 5 * m_startWeight, m_startPoint + handleStart, m_tension);
    }

    private void UpdateLineRendererPoints()
    {
        #region Points

        int vertexCount;
        Vector3 diff = m_endPoint - m_startPoint;
        // One vertex per division length of the straight start-to-end distance, with at least 2.
        // Example: length 3 and division 0.3 give 10.
        vertexCount = Mathf.Max(2, Mathf.RoundToInt(diff.magnitude / m_divisionSize));

        if (m_vertexCount != vertexCount)
        {
            m_vertexCount = vertexCount;
            // One extra slot holds the exact end point after the sampled curve.
            m_renderer.positionCount = m_vertexCount + 1;
        }

        // The band of height around the water where points stick to it. It vanishes at tension 1.
        // With defaults (tension 0.5) the band is 0.375 and the full-snap zone is 0.375 * 0.25 =
        // 0.09375.
        float waterStickLimit = m_waterStickLimit * (1.0f - m_tension);
        float waterStickSmoothnessLimit = waterStickLimit * (1.0f - m_waterStickSmoothness);
        // Dividing by count - 1 makes the samples run from t = 0 to t = 1 inclusive, e.g. steps of
        // 1/9 for 10 vertices.
        float invDiv = 1.0f / (m_vertexCount - 1);

        for (int i = 0; i < m_vertexCount; i++)
        {
            Vector3 v = m_spline.GetPointAtTime(i * invDiv);

            float waterDistance = Mathf.Abs(v.y - m_waterYPosition);
            if (waterDistance < waterStickLimit)
            {
                float t = 1;
                if (waterDistance > waterStickSmoothnessLimit)
                {
                    // A cubic falloff across the band. With defaults, a distance of 0.234375 gives
                    // t = 0.5, cubed to 0.125, so the point moves an eighth of the way to the
                    // surface.
                    t = 1 - (waterDistance - waterStickSmoothnessLimit) / (waterStickLimit - waterStickSmoothnessLimit);
                    t = t * t * t;
                }

                v.y = t * m_waterYPosition + (1 - t) * v.y;
            }

            m_renderer.SetPosition(i, v);
        }

        // The final slot gets the real end point, which can lie below the water where the spline
        // stops.
        m_renderer.SetPosition(m_vertexCount, m_endPoint);

        #endregion
    }
}
