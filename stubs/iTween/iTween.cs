// Stand-in for the iTween library: RotateBy turns an object by a fraction of whole turns on each axis, evenly over
// the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 degreesPerSecond;
    float remaining;

    /// <summary>Rotates by amount × 360 degrees (local axes) over time seconds.</summary>
    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        if (time <= 0f) { target.transform.Rotate(amount * 360f); Destroy(tween); return; }
        tween.degreesPerSecond = amount * 360f / time;
        tween.remaining = time;
    }

    void Update()
    {
        float step = Mathf.Min(Time.deltaTime, remaining);
        transform.Rotate(degreesPerSecond * step);
        remaining -= step;
        if (remaining <= 0f) Destroy(this);
    }
}
