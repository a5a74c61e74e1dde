using UnityEngine;

public class get2dAngle : MonoBehaviour {

	public Transform target;
	public Vector3 localTarget;
	public float targetAngle;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		localTarget = transform.InverseTransformPoint(target.position);
		// Angle runs from local +Y toward +X in degrees, so a target straight along +X gives 90.
		targetAngle = Mathf.Atan2(localTarget.x, localTarget.y) * Mathf.Rad2Deg;
		
	}
}
