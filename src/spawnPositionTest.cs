using UnityEngine;

public class spawnPositionTest : MonoBehaviour {


    public GameObject targetObject;
    public Vector3 offset;

    // Use this for initialization
    void Start () {

        transform.rotation = targetObject.transform.rotation;
        transform.position = targetObject.transform.position;
        transform.position = transform.TransformPoint(offset);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
