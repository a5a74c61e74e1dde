using UnityEngine;

public class mathScript : MonoBehaviour {
    public int fishWeight;
    public int scoreValue;
    public int pounds;
    public float oz;
    // Use this for initialization
    void Start () {
        // Integer division truncates: weight 25 gives 2500 / 16 = 156, not 156.25.
        scoreValue=(fishWeight*100)/16;
        }
    
        // Update is called once per frame
        void Update () {
        
        }
}
