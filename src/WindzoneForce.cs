/*
 * Pushes this object's Rigidbody each physics step along the facing direction of an assigned
 * WindZone, scaled by the zone's main strength and a per-object factor. The push applies only
 * while the body is above a set water height. Start checks for the zone and the Rigidbody and
 * disables the component if either is missing, so FixedUpdate works only when both are in place.
 */
using UnityEngine;

//attach this script to the objects that will be affected by the wind.
[RequireComponent(typeof(Rigidbody))]
public class WindzoneForce : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.WindZone m_windZone;

    [Tooltip("If this property is '0' then this object will not be affected by wind. The higher the value of this property, the more will the wind affect this object. This property can also be described as the size of the surface, which is pushed by the wind.")]
    [SerializeField]
    private float m_windInheritFactor = 5f;

    [SerializeField]
    private float m_waterYPosition;

    public UnityEngine.WindZone WindZone
    {
        get
        {
            return this.m_windZone;
        }
        set
        {
            this.m_windZone = value;
        }
    }

    public float WindInheritFactor
    {
        get
        {
            return this.m_windInheritFactor;
        }
        set
        {
            this.m_windInheritFactor = value;
        }
    }

    public float WaterYPosition
    {
        get
        {
            return this.m_waterYPosition;
        }
        set
        {
            this.m_waterYPosition = value;
        }
    }

    //cache the rigidbody so we don't do GetComponent<Rigidbody> in every FixedUpdate call
    private Rigidbody m_cachedRigidbody;

    // Use this for initialization
    void Start()
    {
        if (m_windZone == null)
        {
            Debug.LogError("WindzoneForce: wind zone property was not set in the inspector!");
            this.enabled = false;
            return;
        }

        m_cachedRigidbody = GetComponent<Rigidbody>();
        if (m_cachedRigidbody == null)
        {
            Debug.LogError("WindzoneForce: could not find attached rigidbody!");
            this.enabled = false;
            return;
        }
    }

    // Add body force to rigidbody simulating the effects of the wind
    void FixedUpdate()
    {
        // These null checks still matter because the WindZone property can be set to null after
        // Start.
        if (m_windZone != null && m_cachedRigidbody != null)
        {
            // The test is strictly greater than, so a body at or below the water height gets no
            // wind.
            if (m_waterYPosition < m_cachedRigidbody.position.y)
            {
                Vector3 force = m_windZone.transform.forward * m_windZone.windMain * m_windInheritFactor;
                m_cachedRigidbody.AddForce(force, ForceMode.Force);
            }
        }
    }
}
