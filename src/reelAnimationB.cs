/*
 * Animates a reel by spinning its handle, barrel and spool every frame from speeds that
 * reelPhysics writes. It also tweens the bail arm between open and closed poses, with a sound for
 * each change. The bail reacts to the unsuffixed bail messages and to "Cast Mode Active" only
 * after RodInUse subscribes it. OnDestroy unsubscribes it again.
 */
using com.ootii.Messages;
using UnityEngine;

/// <summary>
/// This guarantees that the GetComponent call in Awake finds an AudioSource to play the bail
/// sounds.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class reelAnimationB : MonoBehaviour {
	public bool Dolog;
	public enum rodType { Rod1, Rod2, Rod3, Spod, Marker }
	public rodType rodTypeUsed;
	public GameObject reelHandle;
	public GameObject reelSpool;
	public WhiteCat.Interpolator SpoolTweenInterpolator;
	public GameObject reelBail;
	public GameObject reelBarrel;
	public float reelInSpeed;
	public float dragSpeed;
	public AudioClip reelInSound;
	public AudioClip clutchSound;
	public AudioClip bailOpenSound;
	public AudioClip bailCloseSound;
	private Vector3 openPos, closedPos;
	private Quaternion openRot, closedRot;
	public bool bailOpen;
	public float bailOpenAngle = 120f;
	public float bailOpenSpeed = 1f;
	public float bailCloseSpeed = 0.11f;
	public float SpoolInOutSpeed = 1f;
	private float yRot;
	public Vector3 openVector, closedVector;
	public AudioSource audioSource;
	private string messageTarget;
	
	void Awake() {
		SetRodType();
		audioSource = GetComponent<AudioSource>();
	}

	void OnDestroy() {
		RodNotInUse();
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

	void Start() {
		bailOpen = false;
		openRot = new Quaternion(0, -bailOpenAngle, 0, 0);
		closedRot = new Quaternion(0, 0, 0, 0);
	}

	void Update() {
		// Rotate is applied per frame with no deltaTime here, because reelPhysics already
		// multiplies reelInSpeed by Time.deltaTime. For example, a reelSpeed of 1,
		// reelAnimMultiply 10 and a frame time of 0.02 give 0.2, which turns the handle 40
		// degrees. dragSpeed is -1 or 0, so the spool turns -100 degrees each frame while the drag
		// slips.
		reelHandle.transform.Rotate(Vector3.right, reelInSpeed * 200);
		reelBarrel.transform.Rotate(Vector3.forward, reelInSpeed * 400);
		reelSpool.transform.Rotate(Vector3.forward, dragSpeed * 100);
	
	}

	public void RodInUse() {
		MessageDispatcher.AddListener("BailArmOpened", DoOpenBail);
		MessageDispatcher.AddListener("BailArmClosed", DoCloseBail);
		// Entering cast mode opens the bail through the same handler as an explicit open message.
		MessageDispatcher.AddListener("Cast Mode Active", DoOpenBail);
	}

	public void RodNotInUse() {
		MessageDispatcher.RemoveListener("BailArmOpened", DoOpenBail);
		MessageDispatcher.RemoveListener("BailArmClosed", DoCloseBail);
		MessageDispatcher.RemoveListener("Cast Mode Active", DoOpenBail);
	}

	public void DoOpenBail(IMessage rMessage) {
		bailOpen = true;
		// iTween.RotateBy adds to the current rotation. The bail returns to its starting pose only
		// when openVector and closedVector cancel out, and bailOpen records which pose was last
		// requested.
		iTween.RotateBy(reelBail, openVector, bailOpenSpeed);
		audioSource.PlayOneShot(bailOpenSound);
		if (Dolog) { Debug.Log("Bailarm Opened."); }
	}

	public void DoCloseBail(IMessage rMessage) {
		bailOpen = false;
		iTween.RotateBy(reelBail, closedVector, bailCloseSpeed);
		audioSource.PlayOneShot(bailCloseSound);
		if (Dolog) { Debug.Log("Bailarm Closed."); }
	}

	public void DoLineGripped() {
		// This repeats DoOpenBail without a message argument, so it can be called directly.
		bailOpen = true;
		iTween.RotateBy(reelBail, openVector, bailOpenSpeed);
		audioSource.PlayOneShot(bailOpenSound);
		if (Dolog) { Debug.Log("Bailarm Opened."); }
	}

	public void DoLineReleased() {
		// SendMessageUpwards calls "BailOpened" on this object and its parents. With
		// DontRequireReceiver, having no receiver is not an error.
		SendMessageUpwards("BailOpened", SendMessageOptions.DontRequireReceiver);
	}
}
