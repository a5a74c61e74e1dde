/*
 * Moves this object next to the caught fish. On a "Fish Caught" message, or when the inspector
 * button is pressed, it waits delay seconds, then places itself one unit along world z from the
 * DordevexHoldFish object and copies that object's rotation.
 */
using com.ootii.Messages;
using Sirenix.OdinInspector;
using UnityEngine;

public class DordevexMovePlayer : MonoBehaviour {
    GameObject Mat;
    public float delay = 2;

    // Start is called before the first frame update
    void Start() {
        MessageDispatcher.AddListener("Fish Caught", CaughtFish);
    }

    [Button(ButtonSizes.Small)]
    public void FishCaught() {
        vp_Timer.In(delay, DoMove);
    }

    private void CaughtFish(IMessage rMessage) {
        FishCaught();
    }

    private void DoMove() {
        // The DordevexHoldFish object is looked up once and cached, so it must exist by the time
        // the delay ends.
        if (Mat == null) {
            Mat = FindObjectOfType<DordevexHoldFish>().transform.gameObject;
        }
        // The offset is added to world z, not along the object's own forward direction.
        Vector3 newPos = new Vector3(Mat.transform.position.x, Mat.transform.position.y, Mat.transform.position.z + 1.0f);
        transform.SetPositionAndRotation(newPos, Mat.transform.rotation);
    }
}
