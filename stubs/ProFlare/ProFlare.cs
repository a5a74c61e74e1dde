// Stand-in for a ProFlare lens flare: its tint is kept (nothing is drawn).
using UnityEngine;

public class ProFlare : MonoBehaviour
{
    public Color GlobalTintColor = Color.white;
}
