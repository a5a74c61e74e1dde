/*
 * Spawns the end tackle for one rod. The rod type picks a name suffix, and Awake subscribes to the
 * SpawnTackle message carrying that suffix. Each message, or the optional start-up timer,
 * instantiates bombObject at the rod tip and links it to this rod's tip, lineClip and reelPhysics.
 * A second later the new object is passed to parents through GetBombReference.
 */
using UnityEngine;
using com.ootii.Messages;

public class SpawnTackle : MonoBehaviour {

    public enum rodType {Rod1, Rod2, Rod3, Spod, Marker};

    public rodType rodTypeUsed;



    string messageTarget;

    public GameObject rodTip;
    public GameObject bombObject;

    endRig endRigScript;

    public GameObject spawnedBomb;

    public bool SpawnOnStart;





    void Awake() {
        // SetRodType must run before the listener is added, because messageTarget is part of the
        // message name: Rod2 gives SpawnTackle_Rod2. OnDestroy rebuilds the same name to
        // unsubscribe.
        SetRodType();
        MessageDispatcher.AddListener(string.Format("SpawnTackle{0}", messageTarget), SpawnTackleObjects);
    }

    void OnDestroy() {
        MessageDispatcher.RemoveListener(string.Format("SpawnTackle{0}", messageTarget), SpawnTackleObjects);
    }


	void Start () {
        SetRodType();

        if (SpawnOnStart == true) {
            // With SpawnOnStart set, the first tackle appears two seconds after Start without any
            // message.
            vp_Timer.In(2, SpawnAtStart);
        }
    }


    void SpawnTackleObjects(IMessage rMessage) {

        Vector3 spawnRotation = transform.rotation.eulerAngles;
        Quaternion spawnRot = Quaternion.Euler(spawnRotation);

        // The spawned object takes this rod's rotation, and spawnedBomb holds only the most recent
        // one.
        spawnedBomb = Instantiate(bombObject, rodTip.transform.position, spawnRot);

        endRigScript = spawnedBomb.GetComponent<endRig>();
        endRigScript.rodTipObject = rodTip;
        endRigScript.lineClipScript = gameObject.GetComponent<lineClip>();
        endRigScript.reelPhysicsScript = gameObject.GetComponent<reelPhysics>();


        vp_Timer.In(1, sendMessage);

    }


    void SpawnAtStart() {
        Vector3 spawnRotation = transform.rotation.eulerAngles;
        Quaternion spawnRot = Quaternion.Euler(spawnRotation);

        spawnedBomb = Instantiate(bombObject, rodTip.transform.position, spawnRot);

        endRigScript = spawnedBomb.GetComponent<endRig>();
        endRigScript.rodTipObject = rodTip;
        endRigScript.lineClipScript = gameObject.GetComponent<lineClip>();
        endRigScript.reelPhysicsScript = gameObject.GetComponent<reelPhysics>();

        vp_Timer.In(1, sendMessage);
    }





    /// <summary>
    /// Turns the current spawned object to this rod's rotation; spawnedBomb must already have been
    /// spawned.
    /// </summary>
    public void doCast(float castPower) {

        Vector3 startRotation = transform.rotation.eulerAngles;
        Quaternion startRot = Quaternion.Euler(startRotation);

        spawnedBomb.transform.localRotation = startRot;

    }


    /// <summary>
    /// DontRequireReceiver lets the reference travel up the hierarchy without an error when no
    /// parent handles GetBombReference.
    /// </summary>
    void sendMessage() {
        SendMessageUpwards("GetBombReference", spawnedBomb, SendMessageOptions.DontRequireReceiver);
    }


    void SetRodType() {
        switch (rodTypeUsed)
        {
            case rodType.Rod1:
                //_Rod1
                messageTarget = "_Rod1";
                break;

            case rodType.Rod2:
                //_Rod2
                messageTarget = "_Rod2";
                break;

            case rodType.Rod3:
                //_Rod3
                messageTarget = "_Rod3";
                break;

            case rodType.Marker:
                //_MarkerRod
                messageTarget = "_MarkerRod";
                break;

            case rodType.Spod:
                //_SpodRod
                messageTarget = "_SpodRod";
                break;

        }
    }

}
