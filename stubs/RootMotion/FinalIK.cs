// Stand-in for RootMotion's FinalIK: FullBodyBipedIK with its solver's effectors (hands, feet, shoulders, thighs,
// body). Each LateUpdate an effector with a target takes the target's position and rotation, and an effector with a
// bone (its own, else the biped reference for it) moves that bone toward it by its weights times the solver's
// IKPositionWeight. There is no skeleton to bend: limbs are not solved, only the end bones placed.
using System;
using UnityEngine;

namespace RootMotion
{
    /// <summary>The bones of a biped character.</summary>
    [Serializable]
    public class BipedReferences
    {
        public Transform root, pelvis, head;
        public Transform leftThigh, leftCalf, leftFoot, rightThigh, rightCalf, rightFoot;
        public Transform leftUpperArm, leftForearm, leftHand, rightUpperArm, rightForearm, rightHand;
        public Transform[] spine = new Transform[0];
        public Transform[] eyes = new Transform[0];

        public bool isFilled => root != null && pelvis != null && leftHand != null && rightHand != null && leftFoot != null && rightFoot != null;
        public bool isEmpty => root == null && pelvis == null && leftHand == null && rightHand == null && leftFoot == null && rightFoot == null;
    }
}

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector { Body, LeftShoulder, RightShoulder, LeftThigh, RightThigh, LeftHand, RightHand, LeftFoot, RightFoot }
    public enum FullBodyBipedChain { LeftArm, RightArm, LeftLeg, RightLeg }

    /// <summary>A point the solver pulls a bone to.</summary>
    [Serializable]
    public class IKEffector
    {
        public Transform bone;
        public Transform target;
        public float positionWeight;
        public float rotationWeight;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>Added to the position for one solve, then cleared, as in FinalIK.</summary>
        public Vector3 positionOffset;
        public bool effectChildNodes = true;
        public float maintainRelativePositionWeight;

        public IKEffector() { }
        public IKEffector(Transform bone) { this.bone = bone; }
    }

    [Serializable]
    public abstract class IKSolver
    {
        public delegate void UpdateDelegate();
        public float IKPositionWeight = 1f;
        public Vector3 IKPosition;
        public UpdateDelegate OnPreUpdate, OnPostUpdate;

        public void SetIKPositionWeight(float weight) => IKPositionWeight = Mathf.Clamp01(weight);
        public float GetIKPositionWeight() => IKPositionWeight;

        public void Update()
        {
            OnPreUpdate?.Invoke();
            OnUpdate();
            OnPostUpdate?.Invoke();
        }
        protected abstract void OnUpdate();
    }

    [Serializable]
    public class IKSolverFullBodyBiped : IKSolver
    {
        public Transform rootNode;
        /// <summary>In the order of FullBodyBipedEffector.</summary>
        public IKEffector[] effectors = { new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector(), new IKEffector() };
        [NonSerialized] internal BipedReferences references;

        public IKEffector GetEffector(FullBodyBipedEffector effector) => effectors[(int)effector];
        public IKEffector bodyEffector => GetEffector(FullBodyBipedEffector.Body);
        public IKEffector leftShoulderEffector => GetEffector(FullBodyBipedEffector.LeftShoulder);
        public IKEffector rightShoulderEffector => GetEffector(FullBodyBipedEffector.RightShoulder);
        public IKEffector leftThighEffector => GetEffector(FullBodyBipedEffector.LeftThigh);
        public IKEffector rightThighEffector => GetEffector(FullBodyBipedEffector.RightThigh);
        public IKEffector leftHandEffector => GetEffector(FullBodyBipedEffector.LeftHand);
        public IKEffector rightHandEffector => GetEffector(FullBodyBipedEffector.RightHand);
        public IKEffector leftFootEffector => GetEffector(FullBodyBipedEffector.LeftFoot);
        public IKEffector rightFootEffector => GetEffector(FullBodyBipedEffector.RightFoot);

        Transform ReferenceBone(FullBodyBipedEffector e)
        {
            BipedReferences r = references;
            if (r == null) return null;
            switch (e)
            {
                case FullBodyBipedEffector.Body: return r.pelvis;
                case FullBodyBipedEffector.LeftShoulder: return r.leftUpperArm;
                case FullBodyBipedEffector.RightShoulder: return r.rightUpperArm;
                case FullBodyBipedEffector.LeftThigh: return r.leftThigh;
                case FullBodyBipedEffector.RightThigh: return r.rightThigh;
                case FullBodyBipedEffector.LeftHand: return r.leftHand;
                case FullBodyBipedEffector.RightHand: return r.rightHand;
                case FullBodyBipedEffector.LeftFoot: return r.leftFoot;
                default: return r.rightFoot;
            }
        }

        protected override void OnUpdate()
        {
            float w = Mathf.Clamp01(IKPositionWeight);
            for (int i = 0; i < effectors.Length; i++)
            {
                IKEffector e = effectors[i];
                if (e == null) continue;
                if (e.target != null) { e.position = e.target.position; e.rotation = e.target.rotation; }
                Transform bone = e.bone != null ? e.bone : ReferenceBone((FullBodyBipedEffector)i);
                if (bone != null && w > 0f)
                {
                    float pw = Mathf.Clamp01(e.positionWeight) * w, rw = Mathf.Clamp01(e.rotationWeight) * w;
                    if (pw > 0f) bone.position = Vector3.Lerp(bone.position, e.position + e.positionOffset, pw);
                    if (rw > 0f) bone.rotation = Quaternion.Slerp(bone.rotation, e.rotation, rw);
                }
                e.positionOffset = Vector3.zero;
            }
        }
    }

    public abstract class SolverManager : MonoBehaviour
    {
        public bool fixTransforms = true;
    }

    public abstract class IK : SolverManager
    {
        public abstract IKSolver GetIKSolver();
    }

    /// <summary>Full body biped IK; the solver runs in LateUpdate, after the animation.</summary>
    public class FullBodyBipedIK : IK
    {
        public BipedReferences references = new BipedReferences();
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();

        public override IKSolver GetIKSolver() => solver;

        public void SetReferences(BipedReferences references, Transform rootNode)
        {
            this.references = references ?? new BipedReferences();
            solver.rootNode = rootNode;
        }

        void LateUpdate()
        {
            solver.references = references;
            if (solver.rootNode == null) solver.rootNode = references?.pelvis;
            solver.Update();
        }
    }
}
