/*
 * Simulates the line of one rod by comparing how much line is out with how far the rig actually
 * is, and treats the difference as tension. That tension slows the reel and bends the rod through
 * FishingRod. It also slips the drag when the tension exceeds the drag setting, and wears
 * LineCondition down until the line snaps. A suffixed "Use" message toggles whether this rod is
 * active, which subscribes it to the shared control messages and switches its endRig the same way.
 * Update reads springJoint and endRigScript, which GetBombReference supplies.
 */
using com.ootii.Messages;
using UnityEngine;

public class reelPhysics : MonoBehaviour {
	public enum rodType { Rod1, Rod2, Rod3, Spod, Marker }
	public rodType rodTypeUsed;

	[Header("Line Details")]
	[Tooltip("Line Strength in lbs")]
	public int lineStrength = 5;
	public float lineMaxTension;
	/// <summary>
	/// This curve maps the line rating in lbs to the tension above which the line wears. It is read
	/// only once, in Start, so later changes to lineStrength have no effect.
	/// </summary>
	public AnimationCurve LineStrengthCurve = new AnimationCurve(new Keyframe(1, 4f), new Keyframe(30, 20f));
	public float LineCondition = 100f;
	public float lillySnagValue = 2f;
	public float randomSnagSmall = 3f;
	public float randomSnagLarge = 10f;
	public float underwaterTreeSnagValue = 80f;
	public AnimationCurve LineDepRateCurve = new AnimationCurve(new Keyframe(1, 0.01f), new Keyframe(20, 1f));
	public float lineConditionDepletionRate = 0.05f;
	/// <summary>
	/// This keeps the base speed captured in Start, because Update overwrites reelSpeed every frame
	/// with a value reduced by tension.
	/// </summary>
	private float m_ReelSpeed;
	[Header("Reel Details")]
	public float reelSpeed = 1f;
	public float lineOut;
	public float reelAnimMultiply = 10f;
	public reelAnimationB reelAnimScript;
	public FishingRod rodBendScript;
	public AnimationCurve rodBendCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(50f, 1f));
	public SpawnTackle castBombScript;
	public rodDetails rodDetailsScript;
	public bool rodInUse;
	public GameObject rodTip, bombObject;
	private endRig endRigScript;
	public float lineTension;
	private bool isOnLakebed, bailOpen, reeling;
	public SpringJoint springJoint;
	public float dragTension = 100f;
	public float lineReleaseRate = 1f;
	public AnimationCurve TensionSliderCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(15f, 1f));
	private bool gotRef;
	// Line Rendering
	public Transform[] LinePoints;
	private LineRenderer lineRenderer;
	public float FishingLineSensitivity = 10f;
	public AnimationCurve FishingLineBendCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(50f, 1f));
	public AudioSource dragSoundSource;
	public AudioSource reelInSource;
	public AudioSource DragAdjustSource;
	public AudioClip dragSound;
	public AudioClip reelInSound;
	public AudioClip DragAdjustSound;
	public float LineBendVal;
	public AnimationCurve ReelSpeedUnderTensionCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(50f, 2f));
	private string messageTarget;
	public bool fishOn;

	void Start() {
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		SetRodType();
		m_ReelSpeed = reelSpeed;
		MessageDispatcher.AddListener("OnLakebed" + messageTarget, OnLakeBed);
		MessageDispatcher.AddListener("Use" + messageTarget, UsingThisItem);
		// "Start Fight" is unsuffixed, so every rod hears it, but AddSnagListeners subscribes only
		// a rod whose fishOn is set.
		MessageDispatcher.AddListener("Start Fight", AddSnagListeners);
		
		lineMaxTension = LineStrengthCurve.Evaluate(lineStrength);
	}

	void OnDestroy() {
		MessageDispatcher.RemoveListener("OnLakebed" + messageTarget, OnLakeBed);
		MessageDispatcher.RemoveListener("Use" + messageTarget, UsingThisItem);
		MessageDispatcher.RemoveListener("Start Fight", AddSnagListeners);
		MessageDispatcher.RemoveListener("GripLine", LineGripped);
		MessageDispatcher.RemoveListener("ReleaseLine", LineReleased);
		MessageDispatcher.RemoveListener("Drag Up", increaseDrag);
		MessageDispatcher.RemoveListener("Drag Down", decreaseDrag);
		MessageDispatcher.RemoveListener("ReelIn", ReelIn);
		MessageDispatcher.RemoveListener("ReelInStop", StopReelIn);
		MessageDispatcher.RemoveListener("CastRelease", CastRelease);
		MessageDispatcher.RemoveListener("Snagged", Snagged);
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

	public void GetBombReference(GameObject bomb) {
		// springJoint here is the one on the weight. Update shortens or lengthens its maxDistance
		// to reel line in or give line, and the rod bend follows the weight's transform.
		bombObject = bomb;
		endRigScript = bomb.GetComponent<endRig>();
		springJoint = bomb.GetComponent<SpringJoint>();
		rodBendScript.fish = bomb.transform;
		gotRef = true;
	}

	public void OnLakeBed(IMessage rMessage) {
		isOnLakebed = true;
	}

	void UsingThisItem(IMessage rMessage) {
		// The "Use" message toggles the rod: the first one activates it and the next one
		// deactivates it. Activation sends "Strike" and "Show Drag", and pushes the drag value one
		// second later through vp_Timer.
		if (!rodInUse) {
			MessageDispatcher.SendMessage("Strike" + messageTarget);
			MessageDispatcher.SendMessage("Show Drag");
			vp_Timer.In(1f, UpdateDragDisplay);
			MessageDispatcher.AddListener("GripLine", LineGripped);
			MessageDispatcher.AddListener("ReleaseLine", LineReleased);
			MessageDispatcher.AddListener("ReelIn", ReelIn);
			MessageDispatcher.AddListener("ReelInStop", StopReelIn);
			MessageDispatcher.AddListener("Drag Up", increaseDrag);
			MessageDispatcher.AddListener("Drag Down", decreaseDrag);
			MessageDispatcher.AddListener("CastRelease", CastRelease);
			endRigScript.RodInUse();
			rodInUse = true;
		} else {
			MessageDispatcher.SendMessage("Hide Drag");
			MessageDispatcher.RemoveListener("GripLine", LineGripped);
			MessageDispatcher.RemoveListener("ReleaseLine", LineReleased);
			MessageDispatcher.RemoveListener("Drag Up", increaseDrag);
			MessageDispatcher.RemoveListener("Drag Down", decreaseDrag);
			MessageDispatcher.RemoveListener("ReelIn", ReelIn);
			MessageDispatcher.RemoveListener("ReelInStop", StopReelIn);
			MessageDispatcher.RemoveListener("CastRelease", CastRelease);
			endRigScript.RodNotInUse();
			rodInUse = false;
		}
	}
	void AddSnagListeners(IMessage rMessage) {
		if (fishOn) {
			// Removing before adding keeps a single subscription even if "Start Fight" arrives
			// more than once.
			MessageDispatcher.RemoveListener("Snagged", Snagged);
			MessageDispatcher.AddListener("Snagged", Snagged);
		}
	}

	void Snagged(IMessage rMessage) {
		// The payload is cast to string, and labels other than the four below leave LineCondition
		// unchanged. For example, "Tree" takes the default 100 down to 20.
		string data = (string)rMessage.Data;
		if (data == "Lilly") {
			LineCondition -= lillySnagValue;
		} else if (data == "Small") {
			LineCondition -= randomSnagSmall;
		} else if (data == "Large") {
			LineCondition -= randomSnagLarge;
		} else if (data == "Tree") {
			LineCondition -= underwaterTreeSnagValue;
		}
	}

	void increaseDrag(IMessage rMessage) {
		dragSoundSource.PlayOneShot(DragAdjustSound);
		dragTension += 1f;
		// Each press steps the drag by 1 within 0 to 20. Because the default is 100, the first
		// press in either direction lands on 20, since 101 and 99 both clamp to 20.
		dragTension = Mathf.Clamp(dragTension, 0f, 20f);
		UpdateDragDisplay();
	}

	void decreaseDrag(IMessage rMessage) {
		dragSoundSource.PlayOneShot(DragAdjustSound);
		dragTension -= 1f; 
		dragTension = Mathf.Clamp(dragTension, 0f, 20f);
		UpdateDragDisplay();
	}

	void UpdateDragDisplay() {
		// The display receives the value as a string, for example "20".
		MessageDispatcher.SendMessage(this, "Drag Value", dragTension.ToString(), 0f);
	}

	void Update() {
		// Tension reduces the reel speed, and the result is held between 0 and the base speed, so
		// high tension can stop reeling entirely. For example, a curve value of 2 against a base
		// of 1 gives 0.
		reelSpeed = Mathf.Clamp(m_ReelSpeed - ReelSpeedUnderTensionCurve.Evaluate(lineTension), 0, m_ReelSpeed);
		// The reel sound's pitch follows the speed divided by 3, held between 0.4 and 1. For
		// example, a base speed of 1 gives 0.33, which becomes 0.4.
		reelInSource.pitch = Mathf.Clamp(reelSpeed / 3, 0.4f, 1f);
		// Reeling shortens lineOut by reelSpeed per second, never below 0. Copying it into the
		// joint's maxDistance drags the rig toward the tip.
		if (reeling && lineOut > 0f && reelSpeed > 0.0f) {
			lineOut -= reelSpeed * Time.deltaTime;
			lineOut = Mathf.Clamp(lineOut, 0f, 1000f);
			springJoint.maxDistance = lineOut;
			reelAnimScript.reelInSpeed = (reelSpeed * reelAnimMultiply) * Time.deltaTime;
			if (!reelInSource.isPlaying)
				reelInSource.Play();
		} else {
			reelAnimScript.reelInSpeed = 0f;
			reelInSource.Stop();
		}
		if (bailOpen) {
			// While the bail is open, the line out follows the rig, so the tension worked out
			// below stays at 0 and the line pays out freely.
			lineOut = endRigScript.distanceFromRod;
		}
		if (endRigScript != null) {
			// Tension is how far the rig sits beyond the line let out, floored at 0. For example,
			// a rig at 30 with 28 of line out gives 2.
			lineTension = Mathf.Clamp(endRigScript.distanceFromRod - lineOut, 0f, 1000f);
			rodBendScript.bendWeight = rodBendCurve.Evaluate(lineTension);
		}
		lineConditionDepletionRate = LineDepRateCurve.Evaluate(lineTension);
		if (lineTension > lineMaxTension) {
			// Wear is applied per frame rather than per second, by the curve value at the current
			// tension.
			LineCondition -= lineConditionDepletionRate;
			if (LineCondition < 0) {
				LineCondition = 0;
			}
		}

		// When the line snaps, "Line Snapped" is broadcast and the condition resets to 100. Two
		// seconds later, this class's parameterless SendMessage posts a chat notice.
		if (LineCondition <= 0) {
			MessageDispatcher.SendMessage("Line Snapped");
			LineCondition = 100f;
			vp_Timer.In(2f, SendMessage);
		}

		// When tension exceeds the drag, line pays out at lineReleaseRate per second. That
		// lengthens the joint, which lowers the tension on following frames, and the spool
		// animation runs backwards.
		if (lineTension > dragTension) {
			lineOut += lineReleaseRate * Time.deltaTime;
			lineOut = Mathf.Clamp(lineOut, 0f, 1000f);
			springJoint.maxDistance = lineOut;
			reelAnimScript.dragSpeed = -1f;
			if (!dragSoundSource.isPlaying)
				dragSoundSource.Play();
		} else {
			reelAnimScript.dragSpeed = 0f;
			dragSoundSource.Stop();
		}
	}

	/// <summary>
	/// vp_Timer.In above needs a callback with no arguments, and this parameterless overload is
	/// that callback.
	/// </summary>
	void SendMessage() {
		string messageToPost = "just lost a fish.";
		MessageDispatcher.SendMessage(this, "Send Admin Chat", messageToPost, 0f);
	}

	void ReelIn(IMessage rMessage) {
		reeling = true;
	}

	void StopReelIn(IMessage rMessage) {
		reeling = false;
	}

	void LateUpdate() {
		DrawLine();
	}

	public void LineGripped(IMessage rMessage) {
		// Gripping the line closes the bail. The unsuffixed "BailArmClosed" reaches the active
		// rod's endRig, which then locks the joint at the current distance plus slack.
		bailOpen = false;
		MessageDispatcher.SendMessage("BailArmClosed");
	}

	public void LineReleased(IMessage rMessage) {
		MessageDispatcher.SendMessage("BailArmOpened");
		bailOpen = true;
	}

	public void CastRelease(IMessage rMessage) {
		// A cast opens the bail through the same message a line release uses, so the rig's joint
		// is unlimited while it flies.
		MessageDispatcher.SendMessage("BailArmOpened");
		bailOpen = true;
	}

	void DrawLine() {
		// positionCount is not set here, so the LineRenderer must already have at least
		// LinePoints.Length positions.
		for (int i = 0; i < LinePoints.Length; i++) {
		lineRenderer.SetPosition(i, LinePoints[i].position);	
		}
	}

	float LineCalculations() {
		if (lineOut == endRigScript.distanceFromRod) {
			LineBendVal = 0.99f;
		} else if (lineOut < endRigScript.distanceFromRod) {
			LineBendVal = 1f;
		} else if (lineOut > endRigScript.distanceFromRod) {
			LineBendVal = 0;
		}
		return LineBendVal;
	}

	float LineCalculationsB() {
		if (lineOut - 1.5f < endRigScript.distanceFromRod) {
			return 1f;
		} else if (lineOut > endRigScript.distanceFromRod + 1.5f) {
			return 0f;
		}
		return 1f - Mathf.Clamp01((lineOut - endRigScript.distanceFromRod) / 1.5f);
	}
}
