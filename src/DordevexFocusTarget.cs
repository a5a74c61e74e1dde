/*
 * Switches an orbit camera between a default view and a close view of a character's head.
 * SetFocusToHead raises Target to head height, moves the camera to camFocusPos and starts the
 * orbit focus. ResetFocus restores Target, camera and focus to their starting state.
 */
using UnityEngine;

public class DordevexFocusTarget : MonoBehaviour {



    public string HeadObjectName = "HeadAdjust";
    public float focusDistance = 0.5f;
    public GameObject Target;


    public GameObject CameraGameObject;
    private UltimateOrbitCamera OrbitCam;
    private Transform headTarget;
    public Vector3 camStartPos;
    public Vector3 camFocusPos;
    private Vector3 TargetStartPos;


    void Awake() {
        OrbitCam = GetComponent<UltimateOrbitCamera>();
        TargetStartPos = Target.transform.position;
    }



    public void ResetFocus() {
        Target.transform.position = TargetStartPos;

        CameraGameObject.transform.localPosition = camStartPos;

        OrbitCam.EndFocus();
    }


    public void SetFocusToHead() {

        // The head is looked up by name once and cached. GameObject.Find returns only active
        // objects, and if none matches the method changes nothing.
        if (headTarget == null) {
            GameObject headObject = GameObject.Find(HeadObjectName);
            if (headObject != null) {
                headTarget = headObject.transform;
            }
        }


        if (headTarget != null)
        {
            Target.transform.position = new Vector3(Target.transform.position.x, headTarget.transform.position.y, Target.transform.position.z);

            CameraGameObject.transform.localPosition = camFocusPos;

            OrbitCam.DoFocus(focusDistance);
        }

    }

    // Update is called once per frame
    void Update () {
		
	}



}
