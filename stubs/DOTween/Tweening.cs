// Stand-in for DOTween: transform moves and shakes run over game time by a component added to the moved object
// (ease out, as the library's default).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : MonoBehaviour
    {
        Action<float> apply;
        float duration, elapsed;

        internal static Tweener Start(Transform target, float duration, Action<float> apply)
        {
            // Each tween is a component added to the target, unlike DOTween, whose tweens are not
            // components and are run by its own manager object.
            Tweener t = target.gameObject.AddComponent<Tweener>();
            t.duration = duration;
            t.apply = apply;
            return t;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            float k = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            apply(k);
            if (k >= 1f) Destroy(this);
        }
    }

    public static class ShortcutExtensions
    {
        static float Ease(float from, float to, float k, bool snapping)
        {
            float v = Mathf.Lerp(from, to, 1f - (1f - k) * (1f - k));
            return snapping ? Mathf.Round(v) : v;
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = t.position.y;
            return Tweener.Start(t, duration, k => { Vector3 p = t.position; p.y = Ease(from, endValue, k, snapping); t.position = p; });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = t.localPosition.y;
            return Tweener.Start(t, duration, k => { Vector3 p = t.localPosition; p.y = Ease(from, endValue, k, snapping); t.localPosition = p; });
        }

        /// <summary>Moves the object to random offsets within strength, vibrato times a second, fading out if asked,
        /// and back to where it was at the end.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = t.localPosition;
            int shakes = -1;
            return Tweener.Start(t, duration, k =>
            {
                int n = (int)(k * duration * vibrato);
                if (k >= 1f) t.localPosition = origin;
                else if (n != shakes)
                {
                    shakes = n;
                    float f = fadeOut ? 1f - k : 1f;
                    // The randomness argument is ignored in this stub, while DOTween uses it to
                    // vary the direction of each shake.
                    Vector3 o = new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * f;
                    t.localPosition = snapping ? new Vector3(Mathf.Round(origin.x + o.x), Mathf.Round(origin.y + o.y), Mathf.Round(origin.z + o.z)) : origin + o;
                }
            });
        }
    }
}
