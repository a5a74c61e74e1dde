// Stand-in for the dynamic fog effect: its colours are kept (nothing is drawn).
using UnityEngine;

namespace DynamicFogAndMist
{
    public class DynamicFog : MonoBehaviour
    {
        public Color color = Color.white;
        public Color color2 = Color.white;
    }
}
