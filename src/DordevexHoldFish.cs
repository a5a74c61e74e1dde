/*
 * Poses a character's hands on a held fish with a full-body IK rig. SetHands activates the
 * character, loads its model and finds a DordevexHandPositions in the scene. It moves the IK
 * targets to that component's anchors plus offsets, then turns both hand effector weights up to 1.
 * While DoPos is set, LateUpdate keeps the targets following the anchors. UnsetHands zeroes the
 * weights, stops that tracking and deactivates the character.
 */
using UnityEngine;

public class DordevexHoldFish : MonoBehaviour
{
    public RootMotion.FinalIK.FullBodyBipedIK ik;
    public GameObject LeftTarget;
    public GameObject RightTarget;
    public GameObject LeftPosGameObject;
    public GameObject RightPosGameObject;
    public Transform LeftPos;
    public Transform RightPos;
    public DordevexHandPositions HandPositionsScript;
    public string LeftTargetName = "Rear Pos";
    public string RightTargetName = "Front Pos";
    public float DelayTime = 3f;
    public GameObject GameCharacter;
    private bool DoPos;
    public DordevexLoadUMA loadUMA;

    private Vector3 frontOffset;
    private Vector3 rearOffset;

    private SkinnedMeshRenderer skinnedMeshRenderer;
    string UMACharacterName = "UMARenderer";
    GameObject UMARenderer;

    [Sirenix.OdinInspector.Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    public void SetHands()
    {
        GameCharacter.SetActive(true);
        loadUMA.LoadUMA();

        HandPositionsScript = FindObjectOfType<DordevexHandPositions>();
        // Without a DordevexHandPositions the character is still activated and loaded, but the
        // hands are not posed and DoPos stays false.
        if(HandPositionsScript != null)
        {
            // The left hand follows the front anchor and the right hand follows the rear one.
            LeftPosGameObject  = HandPositionsScript.FrontPosObject;
            RightPosGameObject = HandPositionsScript.RearPosObject;
            frontOffset = HandPositionsScript.FrontPosOffset;
            rearOffset  = HandPositionsScript.RearPosOffset;

            // The targets are placed before the weights are raised, so the first IK pass already
            // pulls toward the anchors.
            LeftTarget.transform.position  = LeftPosGameObject.transform.position + frontOffset;
            RightTarget.transform.position = RightPosGameObject.transform.position + rearOffset;
            ik.solver.leftHandEffector.positionWeight = 1;
            ik.solver.rightHandEffector.positionWeight = 1;
            DoPos = true;
        }
    }

    public void UnsetHands()
    {
        DoUnsetHands();
    }

    void LateUpdate()
    {
        // Running in LateUpdate, after every Update, moves the targets to where the anchors ended
        // up this frame.
        if (DoPos)
        {
            LeftTarget.transform.position  = LeftPosGameObject.transform.position + frontOffset;
            RightTarget.transform.position = RightPosGameObject.transform.position + rearOffset;
        }
    }

    void DoUnsetHands()
    {
        // With both weights at 0 the IK no longer moves the hands.
        ik.solver.leftHandEffector.positionWeight = 0f;
        ik.solver.rightHandEffector.positionWeight = 0f;
        DoPos = false;
        GameCharacter.SetActive(false);
    }

    public void CharacterLoaded()
    {
        // The renderer is looked up by name once and then cached; if no object has that name, the
        // next line throws.
        if(UMARenderer == null)
        {
            UMARenderer = GameObject.Find("UMARenderer");
        }
        skinnedMeshRenderer = UMARenderer.GetComponent<SkinnedMeshRenderer>();
        // Makes the skinned mesh recompute its bounds every frame, so stale bounds don't cause it
        // to be culled.
        skinnedMeshRenderer.updateWhenOffscreen = true;
    }
}
