/*
 * Animates a fish's mouth and gills by driving three blend shapes of the attached
 * SkinnedMeshRenderer from curves while animate is on. When animate turns off, it puts them back
 * to a fixed closed pose once.
 */
using UnityEngine;

public class DordevexCarpMouth : MonoBehaviour
{
    public bool animate;

    public AnimationCurve MouthSuckCurve;

    public AnimationCurve MouthCloseCurve;

    public AnimationCurve GillsOpenCurve;

    public float MouthSuckSpeed = 1f;

    public float MouthCloseSpeed = 1f;

    public float GillsOpenSpeed = 1f;

    private SkinnedMeshRenderer skinnedMeshRenderer;

    /// <summary>
    /// True once the rest pose has been written, so the off branch writes it a single time rather
    /// than every frame; turning animate back on clears it.
    /// </summary>
    private bool reset;

    private void Awake()
    {
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
    }

    private void Update()
    {
        if (animate)
        {
            if (reset)
            {
                reset = false;
            }
            // Curves are sampled at speed times Time.time, the time since play started, so every
            // instance stays in step and the curve phase does not restart when animate is switched
            // on.
            skinnedMeshRenderer.SetBlendShapeWeight(0, MouthCloseCurve.Evaluate(MouthCloseSpeed * Time.time));
            skinnedMeshRenderer.SetBlendShapeWeight(1, MouthSuckCurve.Evaluate(MouthSuckSpeed * Time.time));
            skinnedMeshRenderer.SetBlendShapeWeight(8, GillsOpenCurve.Evaluate(GillsOpenSpeed * Time.time));
        }
        else
        {
            if (!reset)
            {
                reset = true;
                // Rest pose: shape 0 fully on at 100, shapes 1 and 8 at 0.
                skinnedMeshRenderer.SetBlendShapeWeight(0, 100f);
                skinnedMeshRenderer.SetBlendShapeWeight(1, 0f);
                skinnedMeshRenderer.SetBlendShapeWeight(8, 0f);
            }
        }
    }
}
