using UnityEngine;

public class LookatonZaxis : MonoBehaviour{
    public Transform target;
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        var lookPos = target.transform.position - transform.position;
        // Only the Z difference is kept, so the object faces straight forward or back along world
        // Z.
        lookPos = new Vector3(0f, 0f, lookPos.z);
        if (lookPos != Vector3.zero) transform.rotation = Quaternion.LookRotation(lookPos);
    }
}
