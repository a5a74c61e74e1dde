/*
 * Pushes a rigidbody along a wind zone's forward direction every physics step while the body is
 * above a given water height. Awake falls back to the first WindZone in the scene and picks a
 * random noise seed. Start disables the component if the zone or the rigidbody is missing. The
 * force is the zone's main strength times the inherit factor, optionally scaled by Perlin noise.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class DordevexWindzoneForce : MonoBehaviour
{

    [SerializeField]
    WindZone m_windZone;
    public WindZone WindZone {
        get { return m_windZone; }
        set { m_windZone = value; }
    }

    [Tooltip(@"If this property is '0' then this object will not be affected by wind. The higher the value of this property, the more will the wind affect this object. This property can also be described as the size of the surface, which is pushed by the wind.")]
    [SerializeField]
    float m_windInheritFactor = 5;
    public float WindInheritFactor {
        get { return m_windInheritFactor; }
        set { m_windInheritFactor = value; }
    }

    // This parameter is used to check whether or not we push in the wind direction.
    [SerializeField]
    float m_waterYPosition;
    public float WaterYPosition {
        get { return m_waterYPosition; }
        set { m_waterYPosition = value; }
    }

    public bool FluctuateWind;
    private float noiseSeed;
    private float windStrength;

    Rigidbody m_cachedRigidbody;

    void Awake()
    {
        if (m_windZone == null) m_windZone = FindObjectOfType<WindZone>();
        // Distinct seeds give each object its own noise row, so their gusts don't move in step.
        noiseSeed = Random.Range(0.0f, 65535.0f);
    }

    void Start()
    {
        if (m_windZone == null) {
            Debug.LogError("WindzoneForce: wind zone property was not set in the inspector!");
            enabled = false;
            return;
        }

        m_cachedRigidbody = GetComponent<Rigidbody>();

        if (m_cachedRigidbody == null) {
            Debug.LogError("WindzoneForce: could not find attached rigidbody!");
            enabled = false;
            return;
        }
    }

    void FixedUpdate()
    {
        if (m_windZone != null && m_cachedRigidbody != null) {
            // The body must be strictly above the water height, so one exactly at that height gets
            // no push.
            if (m_waterYPosition < m_cachedRigidbody.position.y) {
                if (FluctuateWind) {
                    float noise = Mathf.PerlinNoise(noiseSeed, Time.time);
                    // Noise of about 0 to 1 blends between no wind and full wind; for example,
                    // windMain 2, factor 5 and noise 0.4 give 4.
                    windStrength = Mathf.Lerp(0, m_windZone.windMain * m_windInheritFactor, noise);
                    Vector3 AddedWind = m_windZone.transform.forward * windStrength;
                    m_cachedRigidbody.AddForce(AddedWind);
                } else {
                    Vector3 AddedWind = m_windZone.transform.forward * m_windZone.windMain * m_windInheritFactor;
                    m_cachedRigidbody.AddForce(AddedWind);
                }
            }
        }
    }
}
