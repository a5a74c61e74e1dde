// Stand-in for the standard assets' first person controller, with the project's look-at additions: the mouse look's
// sensitivities are kept; while DoLookAt is set the controller turns to face LookAtTarget, and DoZoom narrows the
// camera's view.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
    }

    public class FirstPersonController : MonoBehaviour
    {
        public MouseLook m_MouseLook = new MouseLook();
        public GameObject LookAtTarget;
        public bool DoLookAt;
        public bool DoZoom;
        public float ZoomFieldOfView = 30f;
        float normalFieldOfView = -1f;

        void Update()
        {
            if (DoLookAt && LookAtTarget != null) transform.LookAt(LookAtTarget.transform);
            Camera cam = GetComponentInChildren<Camera>();
            if (cam == null) return;
            if (normalFieldOfView < 0f) normalFieldOfView = cam.fieldOfView;
            cam.fieldOfView = DoZoom ? ZoomFieldOfView : normalFieldOfView;
        }
    }
}
