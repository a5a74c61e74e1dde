/*
 * Gives each fish a random body shape. Start draws one value per feature from that feature's
 * Min/Max range, and Update writes those stored values into fixed blend shape slots of the
 * SkinnedMeshRenderer every frame. RandomiseCarpShape is called only from Start, so each instance
 * keeps one shape for its lifetime.
 */
using System;
using UnityEngine;



public class RandomCarpShape : MonoBehaviour {


	SkinnedMeshRenderer  skinnedMeshRenderer;
    Mesh skinnedMesh;

    /// <summary>
    /// Each Min defaults to 0 and each Max to 100, so by default every weight can land anywhere
    /// from 0 to 100.
    /// </summary>
    public float HeightMin;
    public float HeightMax = 100;
    public float LengthMin;
    public float LengthMax = 100;
    public float BellyMin;
    public float BellyMax = 100;
    public float BendMin;
    public float BendMax = 100;
    public float TailDroopMin;
    public float TailDroopMax = 100;
    public float HeadDroopMin;
    public float HeadDroopMax = 100;
    public float TailSizeMin;
    public float TailSizeMax = 100;
    public float TailShapeMin;
    public float TailShapeMax = 100;
    public float TailCloseMin;
    public float TailCloseMax = 100;
    public float DorsalFinMin;
    public float DorsalFinMax = 100;
    public float AnalFinMin;
    public float AnalFinMax = 100;

    private float HeightVal;
    private float LengthVal;
    private float BellyVal;
    private float BendVal;
    private float TailDroopVal;
    private float HeadDroopVal;
    private float TailSizeVal;
    private float TailShapeVal;
    private float TailCloseVal;
    private float DorsalFinVal;
    private float AnalFinVal;





    void Awake () {
        // Awake runs before Start and Update, so the renderer is cached before the first weight is
        // written. The component must sit on the same object as a SkinnedMeshRenderer.
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        skinnedMesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;
    }







	
	// Use this for initialization
	void Start () {
        RandomiseCarpShape();
	}
	




    // Update is called once per frame
    void Update () {
        SetCarpShape();
	}





    void RandomiseCarpShape() {

        // The float Range includes both ends, and each feature is drawn independently of the
        // others.
        HeightVal = UnityEngine.Random.Range(HeightMin, HeightMax);
        LengthVal = UnityEngine.Random.Range(LengthMin, LengthMax);
        BellyVal = UnityEngine.Random.Range(BellyMin, BellyMax);
        BendVal = UnityEngine.Random.Range(BendMin, BendMax);
        TailDroopVal = UnityEngine.Random.Range(TailDroopMin, TailDroopMax);
        HeadDroopVal = UnityEngine.Random.Range(HeadDroopMin, HeadDroopMax);
        TailSizeVal = UnityEngine.Random.Range(TailSizeMin, TailSizeMax);
        TailShapeVal = UnityEngine.Random.Range(TailShapeMin, TailShapeMax);
        TailCloseVal = UnityEngine.Random.Range(TailCloseMin, TailCloseMax);
        DorsalFinVal = UnityEngine.Random.Range(DorsalFinMin, DorsalFinMax);
        AnalFinVal = UnityEngine.Random.Range(AnalFinMin, AnalFinMax);
    }




    void SetCarpShape() {

        // Weights go to blend shape indices 3 through 13 in this fixed order. The mesh must define
        // shapes at those indices, and reordering its blend shapes changes which feature each
        // value drives.
        skinnedMeshRenderer.SetBlendShapeWeight(3, HeightVal);
        skinnedMeshRenderer.SetBlendShapeWeight(4, LengthVal);
        skinnedMeshRenderer.SetBlendShapeWeight(5, BellyVal);
        skinnedMeshRenderer.SetBlendShapeWeight(6, BendVal);
        skinnedMeshRenderer.SetBlendShapeWeight(7, TailDroopVal);
        skinnedMeshRenderer.SetBlendShapeWeight(8, HeadDroopVal);
        skinnedMeshRenderer.SetBlendShapeWeight(9, TailSizeVal);
        skinnedMeshRenderer.SetBlendShapeWeight(10, TailShapeVal);
        skinnedMeshRenderer.SetBlendShapeWeight(11, TailCloseVal);
        skinnedMeshRenderer.SetBlendShapeWeight(12, DorsalFinVal);
        skinnedMeshRenderer.SetBlendShapeWeight(13, AnalFinVal);
    }


}
