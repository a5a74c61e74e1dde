/*
 * Draws a fishing line through an ordered list of transforms with a LineRenderer on each
 * LateUpdate, ending at the hook object when one is set. Awake caches the original points. Init
 * runs from OnEnable only from the second enable on; it finds the rod pod, inserts bobbin and
 * alarm points at indices 1 and 2 for the chosen rod, sizes the renderer and listens for
 * "DestroyAllLines". OnDisable restores the cached points and drops the listener, so each later
 * enable starts from the original list.
 */
using UnityEngine;
using System.Collections.Generic;
using com.ootii.Messages;


public class drawRodLine : MonoBehaviour {
	
	public bool DoLog;
	
	public bool DoDebug = true;
	public bool updateline;
	public bool UsesRodPod;
	public bool OnAlarm = true;
	public RodType rod;
	
	public float widthOfLine = 1;
	
	public List<Transform> LinePoints;
	public List<Transform> CachedLinePoints;
	public GameObject AlarmLinePointGameObject;
	
	public Transform AlarmLinePoint;
	public Transform BobbinLinePoint;
	public GameObject BobbinLinePointGameObject;
	public GameObject hookObject;
	
	public Material lineMaterial;
	public Material DebugLineMaterial;
	private LineRenderer lineRenderer;
	
	public FishingRod FishingRodScript;
	
	bool gotRef = false;
	
	DordevexRodPodPos RodPodPositions;
	
	public enum RodType {
		Rod1,
		Rod2,
		Rod3,
		Spod,
		Marker
	}
	
	/// <summary>
	/// Makes the first OnEnable skip Init; only later enables run it.
	/// </summary>
	bool wasEnabled = false;
	bool Initialised = false;
	
	void Awake(){
		
			//Copy the original Line points in case we want to recast
		if (CachedLinePoints.Count == 0) {
			// The references are copied so that OnDisable can rebuild LinePoints after Init has
			// inserted extra points.
			for (int i = 0; i < LinePoints.Count; i++) {
				CachedLinePoints.Add(LinePoints[i]);	
			}
		}
		
		Initialised = false;
		
		
	}
	
	
	void OnEnable (){

		if (wasEnabled) {
			
			Init ();
			
		}
		
		wasEnabled = true;
		
	}
	
	void Init (){
		
		if (DoLog) {
			Debug.Log (string.Format("<< Initialised: {0} >>", this.transform.parent.gameObject.name) );
		}
		
		
		
		RodPodPositions = GameObject.FindObjectOfType<DordevexRodPodPos>();
		
		MessageDispatcher.AddListener ("DestroyAllLines", DoLineDestroy);
		
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		lineRenderer.material = lineMaterial;
		
		if (hookObject != null && FishingRodScript != null) {
			FishingRodScript.fish = hookObject.transform;
		}
		
		if (UsesRodPod) {
			
			//Get Bobbin and Alarm positions
			if (rod == RodType.Rod1) {
				AlarmLinePointGameObject = RodPodPositions.Rod1AlarmGameObject;
				BobbinLinePointGameObject = RodPodPositions.Rod1BobbinGameObject;
			} else if (rod == RodType.Rod2) {
				AlarmLinePointGameObject = RodPodPositions.Rod2AlarmGameObject;
				BobbinLinePointGameObject = RodPodPositions.Rod2BobbinGameObject;
			} else if (rod == RodType.Rod3) {
				AlarmLinePointGameObject = RodPodPositions.Rod3AlarmGameObject;
				BobbinLinePointGameObject = RodPodPositions.Rod3BobbinGameObject;
			}
			
			if (AlarmLinePointGameObject != null && BobbinLinePointGameObject != null) {
				
				AlarmLinePoint = AlarmLinePointGameObject.transform;
				BobbinLinePoint = BobbinLinePointGameObject.transform;
				
				// Inserted after index 0, shifting the rest: a list [A, B] becomes [A, bobbin,
				// alarm, B].
				LinePoints.Insert(1, BobbinLinePoint);
				LinePoints.Insert(2, AlarmLinePoint);
				
				// The renderer size must match the list, or the SetPosition indices in DrawLine
				// fall out of range.
				lineRenderer.positionCount = LinePoints.Count;
				
				updateline = true;
				
			} else {
				
				Debug.LogWarning("Error: Alarm or Bobbin line point not found");
				
			}
			
		} else {
			
			lineRenderer.positionCount = LinePoints.Count;
			
			updateline = true;
		}
		
		
		
		
		Initialised = true;
	}
	
	void OnDisable (){
		updateline = false;
		LinePoints.Clear();
		for (int i = 0; i < CachedLinePoints.Count; i++) {
			LinePoints.Add(CachedLinePoints[i]);
		}
		
		MessageDispatcher.RemoveListener ("DestroyAllLines", DoLineDestroy);
		
	}
	
	void DoLineDestroy(IMessage rMessage) {
		
		destroyline ();
		
	}
	
	void LateUpdate () {
		
		// Initialised stays false until Init completes, so nothing is drawn before the points are
		// set up.
		if (updateline && Initialised) {
			
			if (UsesRodPod) {

				if (RodPodPositions == null) {
					RodPodPositions = GameObject.FindObjectOfType<DordevexRodPodPos>();
				}


				if (OnAlarm) {
					LinePoints[1] = BobbinLinePoint;
					LinePoints[2] = AlarmLinePoint;
				} else {
					// Both inserted points are collapsed onto index 0, which removes the bobbin
					// and alarm detour while the point count stays the same.
					LinePoints[1] = LinePoints[0];
					LinePoints[2] = LinePoints[0];
				}
				
			}
			
			DrawLine();
		}
		
	}
	
	void DrawLine() {
		
		for (int i=0; i < LinePoints.Count; i++) {
			
			// The last position follows the hook object if one is set; otherwise it repeats the
			// point before it.
			if (i == LinePoints.Count-1) {
				
				if (hookObject != null) {
					
					lineRenderer.SetPosition(LinePoints.Count-1, hookObject.transform.position);
					
				} else {
					
					lineRenderer.SetPosition(LinePoints.Count-1, LinePoints[LinePoints.Count-2].position);
				}
				
			} else {

				lineRenderer.SetPosition(i, LinePoints[i].position);
				
			}
			
			
		}
	}
	
	public void changeHookObject(GameObject hook) {
		
		hookObject = hook;
		
		if (hookObject != null && FishingRodScript != null) {
			FishingRodScript.fish = hookObject.transform;
		}
		
	}
	
	
	public void destroyline(){
		
		if (DoLog) {
			Debug.Log("Destroy Line Called on " + gameObject.name);
		}
		
		OnAlarm = false;
		LinePoints[1] = LinePoints[0];
		LinePoints[2] = LinePoints[0];	
		// The line's end becomes the point before last; this and the writes to indices 1 and 2
		// need at least three entries in LinePoints.
		hookObject = LinePoints[LinePoints.Count-2].gameObject;
		
		if (hookObject != null && FishingRodScript != null) {
			FishingRodScript.fish = hookObject.transform;
		}
		
	}
	
}
