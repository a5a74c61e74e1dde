/*
 * Turns a spawned fish model into a hooked, catchable fish. Start instantiates a DordevexFishBase
 * prefab, parents this model under it, and copies size and species traits into the base. "Fish
 * Caught" and "Fish Released" messages then move the model through two stages. When caught, it
 * detaches from the base, destroys it, and after one second bobs at the held position. When
 * released, it swims forward from the release position and destroys itself ten seconds later.
 */
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using com.ootii.Messages;

/// <summary>
/// The listeners are registered per instance and the handlers never inspect the message. Every live
/// fish therefore reacts to each broadcast.
/// </summary>
public class DordevexFish : MonoBehaviour
{
    [BoxGroup("Settings")] 
    public bool DoLog;

    [BoxGroup("Settings")] 
    public GameObject FishBase;

    /// <summary>
    /// Compared with asset names in the Resources "FishSpecies" folder. If several assets share the
    /// name, the last one loaded wins.
    /// </summary>
    [BoxGroup("Settings")] 
    public string Species;

    [BoxGroup("Settings")] 
    public bool DoNoise;
    
    /// <summary>
    /// Each axis's distance caps how far Perlin noise can offset the held fish from HoldPos along
    /// that axis. Each axis's speed sets how fast its noise is sampled over time.
    /// </summary>
    [BoxGroup("Settings")] 
    public float XMoveDist = 0.1f;

    [BoxGroup("Settings")] 
    public float XMoveSpeed = 0.1f;

    [BoxGroup("Settings")] 
    public float YMoveDist = 0.1f;

    [BoxGroup("Settings")] 
    public float YMoveSpeed = 0.2f;

    [BoxGroup("Settings")] 
    public float ZMoveDist = 0.1f;

    [BoxGroup("Settings")] 
    public float ZMoveSpeed = 0.3f;

    /// <summary>
    /// The spawned base instance that this model is parented to and that owns the swimming
    /// behaviour.
    /// </summary>
    private GameObject m_FishBase;
    
    private DordevexFishBase fishBasescript;

    private PlayMakerFSM CarpScaleFsm;
    private Animator fishAnimator;

    private bool Swim;

    /// <summary>
    /// Captured when the fish reaches the held position. Update adds the noise offset to this
    /// point, so the bob never drifts away from it.
    /// </summary>
    private Vector3 HoldPos;

    private DordevexFishSpecies[] fishSpecies;
    private DordevexFishSpecies FishSpeciesData;

    void Start()
    {
        fishSpecies = Resources.LoadAll("FishSpecies", typeof(DordevexFishSpecies)).Cast<DordevexFishSpecies>().ToArray();

        for (int i = 0; i < fishSpecies.Length; i++)
        {
            if (fishSpecies[i].name == Species)
            {
                FishSpeciesData = fishSpecies[i];
            }
        }

        // FishBase must carry a DordevexFishBase component. The instance is created at this
        // model's pose before the model is moved under it.
        m_FishBase = Instantiate(FishBase, transform.position, transform.rotation);
        fishBasescript = m_FishBase.GetComponent<DordevexFishBase>();

        fishBasescript.FishObject = gameObject;

        transform.parent = m_FishBase.transform;
        // This sets the world pose, not the local one. The base's LateUpdate then rewrites the
        // model's local position every frame.
        transform.SetPositionAndRotation(Vector3.zero, Quaternion.identity);

        CarpScaleFsm = PlayMakerFSM.FindFsmOnGameObject(gameObject, "Carp Scale");
        fishAnimator = gameObject.GetComponent<Animator>();
        
        // These values are written before the base's own Start runs, because Unity never calls
        // Start inside Instantiate. The base's Start reads weightInt and Erraticness from here.
        fishBasescript.weightInt = CarpScaleFsm.FsmVariables.GetFsmInt("Fish Size Int").Value;
        
        SetScale(fishBasescript.weightInt);

        // Species traits are divided by ten, so a species Speed of 7 gives the base 0.7.
        // Erraticness is later used as a 0–1 blend, where Unity's Lerp clamps anything outside
        // that range.
        fishBasescript.Erraticness = FishSpeciesData.Erraticness / 10f;
        fishBasescript.Speed = FishSpeciesData.Speed / 10f;
        fishBasescript.Stamina = FishSpeciesData.Stamina / 10f;
        fishBasescript.Strength = FishSpeciesData.Strength / 10f;

        MessageDispatcher.AddListener("Fish Caught", FishCaught);
        MessageDispatcher.AddListener("Fish Released", ReleaseFish);
    }

    private void DelayedSetScale()
    {
        fishBasescript.weightInt = CarpScaleFsm.FsmVariables.GetFsmInt("Fish Size Int").Value;
        SetScale(fishBasescript.weightInt);
    }

    private void SetScale(int size)
    {
        // The species curve maps the integer size from the "Carp Scale" FSM to a uniform scale
        // factor.
        float useScale = FishSpeciesData.SpeciesScaleCurve.Evaluate(size);
        
        transform.localScale = new Vector3(useScale, useScale, useScale);
    }

    private void OnDestroy()
    {
        if (DoLog)
        {
            Debug.Log($"Destroying {name}");
        }
        
        // The listeners are removed here so a destroyed fish is not called by later broadcasts. On
        // the caught path the base is already gone, and Unity's null check on destroyed objects
        // skips the second Destroy.
        MessageDispatcher.RemoveListener("Fish Caught", FishCaught);
        MessageDispatcher.RemoveListener("Fish Released", ReleaseFish);
        
        // Destroy FishBase
        if (m_FishBase != null) { Destroy(m_FishBase); }
    }

    private void FishCaught(IMessage rMessage)
    {
        // The model must be detached before the base is destroyed. Destroying a parent also
        // destroys its children, so without this the fish itself would vanish.
        transform.SetParent(null);

        if (m_FishBase != null)
        {
            Destroy(m_FishBase);
        }

        fishAnimator.SetTrigger("Caught");

        // The one-second delay lets the "Caught" animation start before the fish snaps to the held
        // position.
        vp_Timer.In(1f, SetPos);
    }

    private void SetPos()
    {
        Transform HoldPosObject = GameManager.Instance.FishHeldPosition.transform;

        if (DoLog)
        {
            Debug.Log($"FishHeldPosition is at position: {HoldPosObject.transform.position}");
        }
        

        HoldPos = HoldPosObject.transform.position;
        transform.position = HoldPosObject.transform.position;
        transform.rotation = HoldPosObject.transform.rotation;

        DoNoise = true;
    }

    private void ReleaseFish(IMessage rMessage)
    {
        DoReleaseFish();
    }

    private void DoReleaseFish()
    {
        // Noise is turned off first; otherwise the next Update would pull the fish back to HoldPos
        // after it is moved to the release point.
        DoNoise = false;
        
        if (DoLog)
        {
            Debug.Log($"Releasing fish: {name}");
        }
           
        Transform HoldPosObject = GameManager.Instance.FishReleasePosition.transform;

        transform.position = HoldPosObject.transform.position;
        transform.rotation = HoldPosObject.transform.rotation;
        Swim = true;
        
        fishAnimator.SetTrigger("Swim");
        
        // Ten seconds of swimming before removal. OnDestroy then unregisters the message
        // listeners.
        vp_Timer.In(10f, DestroyMe);
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
    
    private void Update()
    {
        if (DoNoise)
        {
            // Perlin noise returns roughly 0 to 1, so each axis offset stays between 0 and its
            // distance. Example: YMoveDist 0.1 keeps the vertical bob within 0.1 above HoldPos.
            // The different speeds keep the three axes from moving in step.
            float y = YMoveDist * Mathf.PerlinNoise(Time.time * YMoveSpeed, 0f);
            float x = XMoveDist * Mathf.PerlinNoise(Time.time * XMoveSpeed, 0f);
            float z = ZMoveDist * Mathf.PerlinNoise(Time.time * ZMoveSpeed, 0f);

            var NewOffset = transform.position;

            NewOffset.x = x;
            NewOffset.y = y;
            NewOffset.z = z;
            
            transform.position = HoldPos + NewOffset;
        }

        if (Swim)
        {
            // Moves along the fish's local forward axis at one unit per second, starting after
            // release.
            transform.Translate(0,0, Time.deltaTime);
            
        }
    }
}
