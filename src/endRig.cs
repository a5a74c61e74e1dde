/*
 * Models the end rig (the cast weight) as a physics body tied to the rod tip by a SpringJoint. The
 * joint's maxDistance stands for the line let out: it is effectively unlimited while the bail is
 * open, and locked near the current distance once the bail closes. Messages are suffixed with the
 * rod's name, so each rig reacts only to its own rod. A cast release spawns a distance label and
 * starts watching the rig's speed. Update then announces either "OnLakebed" or "CastLanded" once
 * the rig slows, and an optional bait hangs from the rig on a second spring.
 */
using com.ootii.Messages;
using UnityEngine;

public class endRig : MonoBehaviour {
	public enum rodType { Rod1, Rod2, Rod3, Spod, Marker }
	public bool DoLog;
	public rodType rodTypeUsed;
	public bool IsFreelined;
	public float distanceFromRod;
	public float lineClipDistance;
	public float slackLineDifference;
	
	private GameObject player, barrier;
	private GameObject rodInUse;
	[HideInInspector]
	public GameObject rodTipObject;
	public GameObject baitObject;
	private GameObject spawnedBait;
	private baitData baitDataScript; 

	/// <summary>
	/// Set by SetRodType from rodTypeUsed, and each of the five enum values has its own suffix. For
	/// example, Rod2 gives "_Rod2", so only this rig hears "CastRelease_Rod2".
	/// </summary>
	private string messageTarget;
	new private Rigidbody rigidbody;
	private UnderwaterDrag underwaterDragScript;
	private GameObject RodRootObject;
	private string tagName;
	
	private bool isOnLakebed;
	public float upForce = 2f;
	public float tempPower = 10f;
	public float springStrength = 100f;
	public float damperStrength = 3.6f;
	public float maxLineOutToCast = 0.3f;
	public float lineHangingLength = 0.3f;
	
	public float rigLength = 0.1f;
	public float MinimumVelocityMagnitude = 0.5f;
	private bool canCast;
	public bool casted;

	private SpringJoint springJoint;
	public lineClip lineClipScript;
	public reelPhysics reelPhysicsScript;
	private LineRenderer lineToBait;

	private GameObject ParentPanel;
	public GameObject TextToSpawn;
	public GameObject distanceLabelObject;
	private bool updateDistanceLabel;
	public float CurrentForce;

	void Awake () {
		// This must run before the AddListener calls. If messageTarget were still null, the
		// concatenation would yield the bare names such as "CastRelease".
		SetRodType();
		rigidbody = GetComponent<Rigidbody>();
		underwaterDragScript = GetComponent<UnderwaterDrag>();
		RodRootObject = GameObject.Find("Rod Root");
		MessageDispatcher.AddListener("BailArmClosed" + messageTarget, bailClosed);
		MessageDispatcher.AddListener("BailArmOpened" + messageTarget, bailOpened);
		MessageDispatcher.AddListener("CastRelease" + messageTarget, OnCastRelease);
	}

	void OnDestroy () {
		MessageDispatcher.RemoveListener("BailArmClosed" + messageTarget, bailClosed);
		MessageDispatcher.RemoveListener("BailArmOpened" + messageTarget, bailOpened);
		MessageDispatcher.RemoveListener("CastRelease" + messageTarget, OnCastRelease);
		// RodNotInUse also drops the unsuffixed listeners that RodInUse may have added, so a
		// destroyed rig leaves no handlers behind.
		RodNotInUse();
	}

	/// <summary>
	/// reelPhysics.UsingThisItem calls this when its rod becomes active. From then on the rig also
	/// reacts to the unsuffixed bail and cast messages, and RodNotInUse undoes it.
	/// </summary>
	public void RodInUse() {
		MessageDispatcher.AddListener("BailArmOpened", bailOpened);
		MessageDispatcher.AddListener("BailArmClosed", bailClosed);
		MessageDispatcher.AddListener("CastRelease", OnCastRelease);
	}

	public void RodNotInUse() {
		MessageDispatcher.RemoveListener("BailArmOpened", bailOpened);
		MessageDispatcher.RemoveListener("BailArmClosed", bailClosed);
		MessageDispatcher.RemoveListener("CastRelease", OnCastRelease);
	}

	void Start() {
		player = GameObject.FindGameObjectWithTag("Player");
		casted = false;

		// The joint is built from reelPhysicsScript.rodTip, so that reference must already be
		// assigned when Start runs.
		SetSpringJoint();
		ParentPanel = GameObject.Find("MainPanel");
		if (!IsFreelined) {
			SpawnBaitObject();
		}
	}

	void Update() {
		if (rodTipObject != null) {
			// This is the straight-line distance to the tip. reelPhysics compares it with its
			// lineOut to get tension, and lineClip copies it when clipping.
			distanceFromRod = Vector3.Distance(rodTipObject.transform.position, transform.position);
		}
		
		float distanceInYards = distanceFromRod * 1.0936f;
		CurrentForce = springJoint.currentForce.magnitude;
		// check if on lake bed
		
		if (!isOnLakebed && casted && underwaterDragScript.isUnderwater) {
			Vector3 velocity = rigidbody.velocity;
			if (velocity.magnitude <= MinimumVelocityMagnitude) {
				isOnLakebed = true;
				MessageDispatcher.SendMessage("OnLakebed" + messageTarget);
				if (DoLog) { Debug.Log("Is On Lakebed!"); }
				
				casted = false;
				updateDistanceLabel = false;
			}
		}

		// This branch handles a rig that slowed without meeting the lakebed condition, for example
		// when it is not underwater. updateDistanceLabel is set only by SpawnDistanceLabel, so
		// this fires only for casts that went through OnCastRelease.
		if (updateDistanceLabel && casted) {
			if (rigidbody.velocity.magnitude <= MinimumVelocityMagnitude) {
				MessageDispatcher.SendMessage("CastLanded" + messageTarget);
				casted = false;
				updateDistanceLabel = false;
			}
		}
	}

	void OnCastRelease(IMessage rMessage) {
		SpawnDistanceLabel();
		isOnLakebed = false;
		casted = true;
	}

	void SpawnDistanceLabel() {
		if (distanceLabelObject != null) {
			// Any earlier label is destroyed first, so at most one label exists per rig.
			Destroy(distanceLabelObject);
		}
		distanceLabelObject = Instantiate(TextToSpawn);
		distanceLabelObject.transform.parent = ParentPanel.transform;
		// Setting the parent preserves world scale, so the local scale is reset to 1 to match the
		// panel.
		distanceLabelObject.transform.localScale = new Vector3(1f, 1f, 1f);
		updateDistanceLabel = true;
	}

	void LateUpdate() {
		// lineToBait stays null when the rig is freelined and no bait was spawned. Drawing in
		// LateUpdate uses the positions after this frame's movement.
		if (lineToBait == null)
			return;
		lineToBait.SetPosition(0, transform.position);
		lineToBait.SetPosition(1, spawnedBait.transform.position);
	}

	void SetRodType() {
		switch (rodTypeUsed) {
			case rodType.Rod1:
				messageTarget = "_Rod1";
				break;
			case rodType.Rod2:
				messageTarget = "_Rod2";
				break;
			case rodType.Rod3:
				messageTarget = "_Rod3";
				break;
			case rodType.Marker:
				messageTarget = "_MarkerRod";
				break;
			case rodType.Spod:
				messageTarget = "_SpodRod";
				break;
		}
	}

	public void applyForce(IMessage rMessage) {
		// This applies an impulse of tempPower along the Rod Root's forward direction, in world
		// space.
		Vector3 forward = RodRootObject.transform.TransformDirection(Vector3.forward);
 		GetComponent<Rigidbody>().AddForce(forward * tempPower, ForceMode.Impulse);
	}

	void SetSpringJoint() {
		// The joint pins the rig to the rod tip's origin, with the anchor given explicitly.
		// maxDistance starts at lineHangingLength, so before a cast the rig hangs 0.3 units below
		// the tip.
		springJoint = gameObject.AddComponent<SpringJoint>();
		springJoint.autoConfigureConnectedAnchor = false;
		springJoint.connectedAnchor = new Vector3(0,0,0);
		springJoint.maxDistance = lineHangingLength;
		springJoint.connectedBody = reelPhysicsScript.rodTip.GetComponent<Rigidbody>();
		springJoint.spring = springStrength;
		springJoint.damper = damperStrength;
	}

	void TestLineClip() {
		if (lineClipDistance > 0) {
			Vector3 clipPosition = new Vector3(0, 0, lineClipDistance);
			barrier.transform.localPosition = clipPosition;
			barrier.GetComponent<Collider>().enabled = true;
		} else {
			barrier.GetComponent<Collider>().enabled = false;
		}
	}

	public void bailClosed(IMessage rMessage) {
		// Closing the bail fixes the line at the current distance plus slack. For example, a rig
		// 25 units out with slackLineDifference 2 gives a maxDistance of 27. Clearing casted stops
		// the landing and lakebed checks.
		springJoint.maxDistance = distanceFromRod + slackLineDifference;
		casted = false;
		if (DoLog) { Debug.Log("Bail Arm Closed"); }
	}

	public void bailOpened(IMessage rMessage) {
		// A limit of 1000 lets the rig fly without the spring pulling back, so line pays out
		// freely during the cast.
		springJoint.maxDistance = 1000f;
	}

	void SpawnBaitObject() {
		// The bait is spawned rigLength above the rig, and its spring's maxDistance is also
		// rigLength, so it starts exactly at the end of its tether.
		Vector3 rigPosition = new Vector3(transform.position.x, transform.position.y + rigLength, transform.position.z);
		spawnedBait = Instantiate(baitObject, rigPosition, transform.rotation);
		SpringJoint baitSpring = spawnedBait.GetComponent<SpringJoint>();
		baitSpring.autoConfigureConnectedAnchor = false;
		baitSpring.connectedAnchor = new Vector3(0,0,0);
		baitSpring.connectedBody = GetComponent<Rigidbody>();
		baitSpring.spring = springStrength;
		baitSpring.damper = damperStrength;
		baitSpring.maxDistance = rigLength;

		lineToBait = spawnedBait.GetComponent<LineRenderer>();
		baitDataScript = spawnedBait.GetComponent<baitData>();
	}
}
