/*
 * Handles the bait boat's actions from Rewired input: dropping loose feed and carrying one rig or
 * marker per outing. Start finds the FirstPersonController and subscribes five button handlers on
 * player 0, and OnDestroy removes them. UseBoat begins an outing by clearing the carry and drop
 * flags and pointing the camera at the boat. The GetRig and GetMarker handlers find an object by
 * name and pin it to RigPointGameObject; DropBait spawns feed from a pool and releases anything
 * carried; StopUsingBoat releases a rig still being carried and restores the camera. Rig,
 * rigidbody and collider are shared between these methods and describe the object being carried.
 */
using Rewired;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class DordevexBaitboatControl : MonoBehaviour
{
    public float MaxSpeed = 10f;
    public float currentSpeed;
    public float speedAmmount= 0.01f;
    public float MaxTurnSpeed = 5f;
    public float currentTurnSpeed;
    public float turnAmmount = 0.01f;

    DordevexBaitBoatFx BaitBoatFx;

    public GameObject LoosefeedGameObject;
    
    public GameObject DropPointGameObject;
    public GameObject RigPointGameObject;
    
    /// <summary>
    /// Scene object names looked up with GameObject.Find when the matching button is pressed.
    /// </summary>
    public string Rig1Name;
    public string Rig2Name;
    public string Rig3Name;
    public string MarkerName;
    /// <summary>
    /// PoolManager pool that spawns the loose feed.
    /// </summary>
    public string poolName = "Other";

    public GameObject LightGameObject;
    
    /// <summary>
    /// Set by the first drop of an outing and cleared only by UseBoat, so feed can be dropped once
    /// per outing.
    /// </summary>
    bool BaitDropped;
    /// <summary>
    /// True while a rig or marker is parented to RigPointGameObject.
    /// </summary>
    bool HoldingRig;

    Player rewiredPlayer;

    GameObject Rig;
    Rigidbody rigidbody;
    SphereCollider collider;
    Vector3 oldPos;
    /// <summary>
    /// Set once a rig has been released by DropBait; it blocks picking up another rig until UseBoat
    /// runs again.
    /// </summary>
    bool DidDropRig;
    bool UsingBoat;

    FirstPersonController controller;

    DordevexResetMarker resetMarker;

    // Use this for initialization
    void Start ()
    {
        controller = FindObjectOfType<FirstPersonController>();
        LightGameObject.SetActive(false);
        BaitBoatFx = GetComponent<DordevexBaitBoatFx>();
        rewiredPlayer = ReInput.players.GetPlayer(0);
        rewiredPlayer.AddInputEventDelegate(DropBait, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "DropBait");
        rewiredPlayer.AddInputEventDelegate(GetRig1, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "Rod1Baitboat");
        rewiredPlayer.AddInputEventDelegate(GetRig2, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "Rod2Baitboat");
        rewiredPlayer.AddInputEventDelegate(GetRig3, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "Rod3Baitboat");
        rewiredPlayer.AddInputEventDelegate(GetMarker, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, "MarkerBaitboat");
    }

    void OnDestroy()
    {
        // Start may not have run yet, so there may be no delegates to remove.
        if (rewiredPlayer == null) return;
        rewiredPlayer.RemoveInputEventDelegate(DropBait);
        rewiredPlayer.RemoveInputEventDelegate(GetRig1);
        rewiredPlayer.RemoveInputEventDelegate(GetRig2);
        rewiredPlayer.RemoveInputEventDelegate(GetRig3);
        rewiredPlayer.RemoveInputEventDelegate(GetMarker);
    }

    public void UseBoat()
    {
        LightGameObject.SetActive(true);
        UsingBoat = true;
        HoldingRig = false;
        BaitDropped = false;
        DidDropRig = false;
        // The controller is pointed at the boat so the camera follows it while it is in use.
        controller.LookAtTarget = base.gameObject;
        controller.DoLookAt = true;
        controller.DoZoom = true;
    }
    public void StopUsingBoat()
    {
        if(HoldingRig == true)
        {
            // A rig still carried when the outing ends is released with physics restored, so it
            // falls where the boat is.
            if(DidDropRig == false)
            { 
                Rig.transform.parent = null;
                rigidbody.freezeRotation = true;
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
                collider.enabled = true;
                ScoreFlash.Push("RIG DROPPED");
            }
        }
        controller.DoLookAt = false;
        controller.LookAtTarget = null;
        controller.DoZoom = false;
        LightGameObject.SetActive(false);
        UsingBoat = false;
        HoldingRig = false;
        // Clearing the marker reference keeps a later drop from resetting a marker that is no
        // longer carried.
        resetMarker = null;
    }

    void GetRig1(InputActionEventData data)
    {
        // Only one object can be carried at a time, and none can be picked up after a rig was
        // dropped in this outing.
        if(HoldingRig == false && DidDropRig == false)
        {
            Rig = null;
            Rig = GameObject.Find(Rig1Name);
            if (Rig != null)
            {
                // Kinematic, gravity off and collider off stop physics from pulling the rig away
                // from the boat while it is carried.
                rigidbody = Rig.gameObject.GetComponent<Rigidbody>();
                collider = Rig.GetComponent<SphereCollider>();
                oldPos = Rig.transform.position;
                rigidbody.freezeRotation = false;
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
                collider.enabled = false;
                Rig.transform.parent = RigPointGameObject.transform;
                // Zero local position places the rig exactly on RigPointGameObject.
                Rig.transform.localPosition = new Vector3(0, 0, 0);
                HoldingRig = true;
            }
        }
    }
     void GetRig2(InputActionEventData data)
    {
        if (HoldingRig == false && DidDropRig == false)
        {
            Rig = null;
            Rig = GameObject.Find(Rig2Name);
            if (Rig != null)
            {
                rigidbody = Rig.gameObject.GetComponent<Rigidbody>();
                collider = Rig.GetComponent<SphereCollider>();
                oldPos = Rig.transform.position;
                rigidbody.freezeRotation = false;
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
                collider.enabled = false;
                Rig.transform.parent = RigPointGameObject.transform;
                Rig.transform.localPosition = new Vector3(0, 0, 0);
                HoldingRig = true;
            }
        }
    }
     void GetRig3(InputActionEventData data)
    {
        if (HoldingRig == false && DidDropRig == false)
        {
            Rig = null;
            Rig = GameObject.Find(Rig3Name);
            if (Rig != null)
            {
                rigidbody = Rig.gameObject.GetComponent<Rigidbody>();
                collider = Rig.GetComponent<SphereCollider>();
                oldPos = Rig.transform.position;
                rigidbody.freezeRotation = false;
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
                collider.enabled = false;
                Rig.transform.parent = RigPointGameObject.transform;
                Rig.transform.localPosition = new Vector3(0, 0, 0);
                HoldingRig = true;
            }
        }
    }

     void GetMarker(InputActionEventData data)
    {
        if (HoldingRig == false && DidDropRig == false)
        {
            Rig = null;
            Rig = GameObject.Find(MarkerName);
            if (Rig != null)
            {
                // Only the marker keeps a DordevexResetMarker reference; DropBait uses it when the
                // marker is released.
                resetMarker = Rig.gameObject.GetComponent<DordevexResetMarker>();
                rigidbody = Rig.gameObject.GetComponent<Rigidbody>();
                collider = Rig.GetComponent<SphereCollider>();
                oldPos = Rig.transform.position;
                rigidbody.freezeRotation = false;
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
                collider.enabled = false;
                Rig.transform.parent = RigPointGameObject.transform;
                Rig.transform.localPosition = new Vector3(0, 0, 0);
                HoldingRig = true;
            }
        }
    }

    void DropBait(InputActionEventData data)
    {
        if (BaitDropped == false)
        {
            // The feed is spawned at the drop point's position and rotation whether or not a rig
            // is carried.
            PathologicalGames.PoolManager.Pools[poolName].Spawn(LoosefeedGameObject.transform, DropPointGameObject.transform.position, DropPointGameObject.transform.rotation);
            BaitDropped = true;
            if (HoldingRig == true)
            {
                if (resetMarker != null)
                {
                    resetMarker.ResetFloat();
                    resetMarker = null;
                }
                // Unparenting and turning physics back on is the reverse of the pickup, except
                // that rotation stays frozen.
                Rig.transform.parent = null;
                rigidbody.freezeRotation = true;
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
                collider.enabled = true;
                ScoreFlash.Push("BAIT & RIG DROPPED");
                HoldingRig = false;
                DidDropRig = true;
            }
            else
            {
                ScoreFlash.Push("BAIT DROPPED");
            }
        }
        else
        {
            ScoreFlash.Push("NOTHING TO DROP, RETURN TO BANK TO REFILL");
        }
    }

    // Update is called once per frame
    void Update ()
    {
	}
}
