/*
 * Gives each fish a random body by setting eleven blend shapes to random weights within per-shape
 * ranges. When UseSubstance is set, it also reseeds a procedural material and rebuilds its
 * textures. Awake caches the renderer and material, Start randomises once, and the same routine
 * can be run again from an inspector button. Shapes 0, 1 and 8 are left alone here;
 * DordevexCarpMouth drives those.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class DordevexRandomCarpShape : MonoBehaviour
{
    private SkinnedMeshRenderer skinnedMeshRenderer;

    private ProceduralMaterial material;

    public bool UseSubstance = true;

    /// <summary>
    /// Each Vector2 holds the lower bound in x and the upper bound in y for one blend shape weight,
    /// defaulting to the full 0 to 100 range.
    /// </summary>
    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 TailCloseValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 DorsalCloseValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 HeadShapeValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 BackLowerValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 BellyValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 BendValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 BackHumpValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 PelvicFinValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 AnalFinValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 TailDamageValues = new Vector2(0f, 100f);

    [BoxGroup("Min Max Values", showLabel: true, centerLabel: true)]
    public Vector2 TailRoundValues = new Vector2(0f, 100f);

    private void Awake()
    {
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        if (UseSubstance)
        {
            // Reading material from the renderer gives this renderer its own instance, so
            // reseeding does not change other fish that share the asset; the as cast yields null
            // when the material is not procedural.
            material = skinnedMeshRenderer.material as ProceduralMaterial;
        }
    }

    private void Start()
    {
        RandomiseShape();
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void RandomiseShape()
    {
        skinnedMeshRenderer.SetBlendShapeWeight(2, rnd(TailCloseValues));
        skinnedMeshRenderer.SetBlendShapeWeight(3, rnd(DorsalCloseValues));
        skinnedMeshRenderer.SetBlendShapeWeight(4, rnd(HeadShapeValues));
        skinnedMeshRenderer.SetBlendShapeWeight(5, rnd(BackLowerValues));
        skinnedMeshRenderer.SetBlendShapeWeight(6, rnd(BellyValues));
        skinnedMeshRenderer.SetBlendShapeWeight(7, rnd(BendValues));
        skinnedMeshRenderer.SetBlendShapeWeight(9, rnd(BackHumpValues));
        skinnedMeshRenderer.SetBlendShapeWeight(10, rnd(PelvicFinValues));
        skinnedMeshRenderer.SetBlendShapeWeight(11, rnd(AnalFinValues));
        skinnedMeshRenderer.SetBlendShapeWeight(12, rnd(TailDamageValues));
        skinnedMeshRenderer.SetBlendShapeWeight(13, rnd(TailRoundValues));
        if (UseSubstance)
        {
            // Integer Random.Range excludes its maximum, so the seed runs from 0 to 29999; the
            // textures must be rebuilt for the new seed to show.
            material.SetProceduralFloat("$randomseed", Random.Range(0, 30000));
            material.RebuildTextures();
        }
    }

    private float rnd(Vector2 value)
    {
        // Float Random.Range includes both ends, so a range of (20, 60) can return 20, 60 or
        // anything between.
        return Random.Range(value.x, value.y);
    }
}
