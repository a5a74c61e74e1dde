/*
 * Sinks and resurfaces a fishing float and keeps its bait at the rig depth. On each enable it
 * resets the model's pose and reads the rig depth from the scene's DordevexFloatDepth. Every frame
 * it scales the model by distance to the player and watches the float's height. The first time the
 * body drops to y -1 or lower, setupUnderwater stops physics on it, tweens it up to y 0 and places
 * the bait by raycasting to the lakebed. After that, optional Perlin noise jitters it around that
 * surface point. The inspector buttons tween or shake only the model, to act out bites.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

public class DordevexBasicFloat : MonoBehaviour {
	public bool DoLog;
	public bool DoDebug;
	[Range(0.1f, 4f)]
	public float RigDepth = 1f;
	[ReadOnly]
	public float CurrentFloatDepth;
	[ReadOnly]
	public float DistanceFromPlayer;
	[Range(1f, 4f)]
	public float FloatScale = 1f;
	/// <summary>
	/// Maps distance from the player to a width multiplier. Update keeps key 1's value equal to
	/// FloatScale, so the slider sets the multiplier at the far key.
	/// </summary>
	public AnimationCurve floatScaleCurve = AnimationCurve.Linear(5f, 1f, 20f, 2f);
	public GameObject floatModel;
	public float floatSpeed = 0.1f;
	public Vector3 floatStartRotation;
	public Vector3 floatEndPosition;
	public GameObject BaitGameObject;
	public Vector3 MoveDistance;
	public Vector3 MoveSpeeds;

	private bool Underwater;
	private Rigidbody rigidbody;
	private bool wasUnderwater;
	private Vector3 startPos;
	private Vector3 endPos;
	public bool DoNoise;
	public LayerMask LakebedLayer;
	private bool DoSetup;
	private bool CanFloatToSurface;
	private GameObject player;
	private float startingScale;
	private AudioSource debugSource;
	public AudioClip DebugSound;
	private DordevexFloatDepth floatdepth;
	private RaycastHit hit;

	private void Start() {
		this.rigidbody = base.GetComponent<Rigidbody>();
		this.player = GameObject.FindGameObjectWithTag("Player");
		// Only the x scale is captured. It is reused for x and z, and y stays at this value.
		this.startingScale = this.floatModel.transform.localScale.x;
	}

	private void OnEnable() {
		this.SetStartPosRot();
		this.Underwater = false;
		this.wasUnderwater = false;
		this.DoSetup = true;
		this.CanFloatToSurface = false;
		if (this.player == null) {
			this.player = GameObject.FindGameObjectWithTag("Player");
		}
		if (this.floatdepth == null) {
			this.floatdepth = Object.FindObjectOfType<DordevexFloatDepth>();
		}
		// A DordevexFloatDepth must exist in the scene here. Any RigDepth set in the inspector is
		// replaced on every enable.
		this.RigDepth = this.floatdepth.FloatDepth;
	}

	private void Update() {
		if (this.player != null) {
			this.DistanceFromPlayer = Vector3.Distance(base.transform.position, this.player.transform.position);
		}
		this.CurrentFloatDepth = base.transform.position.y;
		// The bait's local y is held at -RigDepth. The raycast runs again only when the two
		// differ, for example after RigDepth changes.
		if (-this.RigDepth != this.BaitGameObject.transform.localPosition.y) {
			this.SetBaitDepth();
		}
		// Moving the key only when the value differs avoids rewriting the curve every frame.
		if (this.floatScaleCurve[1].value != this.FloatScale) {
			Keyframe key = this.floatScaleCurve[1];
			key.value = this.FloatScale;
			this.floatScaleCurve.MoveKey(1, key);
		}
		float scale = this.startingScale * this.floatScaleCurve.Evaluate(this.DistanceFromPlayer);
		// Only width and depth grow with distance, so a far float looks wider but no taller.
		this.floatModel.transform.localScale = new Vector3(scale, this.startingScale, scale);
		// wasUnderwater latches here and is cleared only by OnEnable. A float that sinks and rises
		// again still counts as having gone under.
		if (this.CurrentFloatDepth <= -1f) {
			this.Underwater = true;
			this.wasUnderwater = true;
		}
		if (this.CurrentFloatDepth == 0f) {
			this.Underwater = false;
		}
		// Unity's Vector3 equality is approximate, so this catches the float settling at the
		// surface point recorded in setupUnderwater.
		if (base.transform.position == this.endPos) {
			this.Underwater = false;
		}
		// setupUnderwater clears DoSetup, so this runs once per enable.
		if (this.wasUnderwater && this.DoSetup) {
			this.setupUnderwater();
		}
		// Noise starts only after setup, because endPos is set there. Perlin values are roughly 0
		// to 1, so each axis is offset by up to MoveDistance from endPos.
		if (this.DoNoise && !this.DoSetup) {
			Vector3 noise;
			noise.x = this.MoveDistance.x * Mathf.PerlinNoise(Time.time * this.MoveSpeeds.x, 0f);
			noise.y = this.MoveDistance.y * Mathf.PerlinNoise(Time.time * this.MoveSpeeds.y, 0f);
			noise.z = this.MoveDistance.z * Mathf.PerlinNoise(Time.time * this.MoveSpeeds.z, 0f);
			base.transform.position = this.endPos + noise;
		}
	}

	/// <summary>
	/// Making the body kinematic and turning off gravity hands control from physics to the tween
	/// and noise. The model is straightened to floatEndPosition, and the current x and z with y 0
	/// become endPos.
	/// </summary>
	private void setupUnderwater() {
		this.DoSetup = false;
		this.rigidbody.isKinematic = true;
		this.rigidbody.useGravity = false;
		base.transform.rotation = Quaternion.identity;
		this.floatModel.transform.localPosition = this.floatEndPosition;
		this.floatModel.transform.localRotation = Quaternion.identity;
		this.startPos = base.transform.position;
		this.endPos = new Vector3(this.startPos.x, 0f, this.startPos.z);
		// Snapping is on, so DOTween rounds y to whole numbers during the move and it lands on
		// exactly 0, which the check in Update relies on.
		base.transform.DOMoveY(0f, this.floatSpeed, true);
		this.SetBaitDepth();
	}

	/// <summary>
	/// Puts the model back at the parent's origin with its start rotation, ready for the next cast.
	/// </summary>
	private void SetStartPosRot() {
		this.floatModel.transform.localPosition = Vector3.zero;
		this.floatModel.transform.localRotation = Quaternion.Euler(this.floatStartRotation);
	}

	[Button(ButtonSizes.Small)]
	public void TakeFloatUnder() {
		// Random.Range with ints excludes the max, so the sink takes 3, 4 or 5 seconds and goes 5
		// units below the parent.
		this.floatModel.transform.DOLocalMoveY(-5f, (float)Random.Range(3, 6), false);
	}

	[Button(ButtonSizes.Small)]
	public void ReleaseFloat() {
		// Returns the model to its floating height over 3 seconds.
		this.floatModel.transform.DOLocalMoveY(this.floatEndPosition.y, 3f, false);
	}

	[Button(ButtonSizes.Small)]
	public void WiggleFloat() {
		// Integer range again, so the shake lasts 2 to 5 whole seconds, with strength
		// MoveDistance, vibrato 1 and randomness 10.
		this.floatModel.transform.DOShakePosition((float)Random.Range(2, 6), this.MoveDistance, 1, 10f, true, true);
	}

	[Button(ButtonSizes.Small)]
	public void ShortWiggleFloat() {
		// The float overload of Random.Range includes both ends, so the shake lasts 0.5 to 2
		// seconds.
		this.floatModel.transform.DOShakePosition(Random.Range(0.5f, 2f), this.MoveDistance, 1, 10f, true, true);
	}

	/// <summary>
	/// Casts straight down from the water surface point (y 0) above the float, up to 1000 units,
	/// against LakebedLayer only.
	/// </summary>
	private void SetBaitDepth() {
		Vector3 origin;
		origin = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
		if (Physics.Raycast(origin, -Vector3.up, out this.hit, 1000f, this.LakebedLayer)) {
			if (this.DoLog) {
				Debug.DrawRay(origin, base.transform.TransformDirection(-Vector3.up) * this.hit.distance, Color.yellow);
			}
			// Shallower water limits the rig. With RigDepth 3 and the lakebed hit at y -2, -3 <
			// -2, so RigDepth becomes 2. A deeper bed leaves RigDepth unchanged.
			if (-this.RigDepth < this.hit.point.y) {
				this.RigDepth = Mathf.Abs(this.hit.point.y);
			}
		}
		// The bait is set in local space, so its depth is measured from the float's transform, not
		// from world y 0.
		this.BaitGameObject.transform.localPosition = new Vector3(0f, -this.RigDepth, 0f);
		if (this.DoLog) {
			Debug.Log(string.Format("Setting Rig Depth to {0}", -this.RigDepth));
		}
	}
}
