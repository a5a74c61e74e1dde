// Stand-in for RootMotion's FinalIK full body biped IK: each LateUpdate a hand effector moves its bone toward its
// target by its position weight (no limb is solved).
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKEffector
    {
        public Transform bone, target;
        public float positionWeight;
    }

    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector = new IKEffector(), rightHandEffector = new IKEffector();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();

        void LateUpdate()
        {
            foreach (IKEffector e in new[] { solver.leftHandEffector, solver.rightHandEffector })
                if (e.bone != null && e.target != null) e.bone.position = Vector3.Lerp(e.bone.position, e.target.position, e.positionWeight);
        }
    }
}
