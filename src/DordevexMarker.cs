/*
 * Tracks a marker bomb after it is thrown. Once it is in water and nearly still, it counts as
 * resting on the lakebed: it sends "Hit Bottom" to the FSM and reports the lakebed type to the
 * scene's DordevexMarkerInfo. The type starts as Mud on each enable and changes when the bomb
 * enters a trigger tagged Weed, Gravel or Silt Area. Reaching world y 0 or above clears the
 * resting state so it can land again.
 */
using HedgehogTeam.EasyTouch;
using Sirenix.OdinInspector;
using UnityEngine;

public class DordevexMarker : MonoBehaviour
{
    [BoxGroup("Settings",true,false)]
    public bool DoLog;
    [BoxGroup("Settings", true, false)]
    public GameObject MarkerFloatGameObject;
    [BoxGroup("Settings", true, false)]
    public PlayMakerFSM FSM;

    float speed;
    Rigidbody rigidbody;
    DordevexProjectileSplash projectileSplash;

    [BoxGroup("Settings", true, false)]
    public float ToSurfaceSpeed = 1f;

    bool HitBottom;

    DordevexMarkerInfo markerInfo;

    [HideInInspector]
    public GameObject m_MarkerFloat;

    [BoxGroup("Data", true, false)]
    [ReadOnly]
    public string LakebedType = "Mud";

    void OnEnable()
    {
        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        if (projectileSplash == null)
        {
            projectileSplash = GetComponent<DordevexProjectileSplash>();
        }


        if (markerInfo == null)
        {
            markerInfo = FindObjectOfType<DordevexMarkerInfo>();
        }

        // Reset on every enable, so each throw starts unlanded with Mud as the type.
        HitBottom = false;

        LakebedType = "Mud";

    }

    // Update is called once per frame
    void Update ()
    {

        

        // Speed holds the squared velocity and stops updating once the marker has landed.
        if (HitBottom == false)
            speed = rigidbody.velocity.sqrMagnitude;


        // 0.2 is compared with squared speed, so it equals a real speed of about 0.45 units per
        // second; the HitBottom check makes OnBottom run once per landing.
        if (speed < 0.2f && projectileSplash.inWater == true && HitBottom == false)
        {
            OnBottom();
        }

        // World y 0 is taken as the surface; clearing HitBottom there lets speed be sampled again
        // and a new landing be detected.
        if (transform.position.y >= 0)
        {
            ResetAll();
        }

    }

    void OnBottom()
    {
        HitBottom = true;

        if (DoLog == true)Debug.Log("Marker Bomb is on the lakebed");


        // Tell parent about the bombs depth and type of lakebed
        FSM.SendEvent("Hit Bottom");
        // The last trigger entered decides the type; e.g. entering Weed and then Gravel reports
        // Gravel.
        markerInfo.Bottom = LakebedType;


    }

    void ResetAll()
    {

        HitBottom = false;

    }

    void OnDestroy()
    {
        
    }

    /// <summary>
    /// Triggers with other tags leave the current type unchanged.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Weed Area")
        {
            LakebedType = "Weed";

            if (DoLog == true) Debug.Log(string.Format("Lakebed {0} landed on.", LakebedType));
        }
        else if (other.gameObject.tag == "Gravel Area")
        {
            LakebedType = "Gravel";

            if (DoLog == true) Debug.Log(string.Format("Lakebed {0} landed on.", LakebedType));
        }
        else if (other.gameObject.tag == "Silt Area")
        {
            LakebedType = "Silt";

            if (DoLog == true) Debug.Log(string.Format("Lakebed {0} landed on.", LakebedType));
        }

    }
}
