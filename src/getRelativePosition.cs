/*
 * On each LateUpdate it stores the hook's offset from the rod tip, skipping frames when no hook is
 * set.
 */
using UnityEngine;

public class getRelativePosition : MonoBehaviour {
	
	public GameObject hookObject;
	public GameObject rodTipObject;
	
	public Vector3 relativePosition;
	
	void Start () {
		
	}

	void LateUpdate () {
		
		if (hookObject != null) {
			
			relativePosition = hookObject.transform.position - rodTipObject.transform.position;
			
		}
		
	}
		
}
