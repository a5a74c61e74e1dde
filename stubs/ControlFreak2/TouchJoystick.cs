// Stand-in for Control Freak 2's touch joystick: the stick's vector is what the host sets, held within the unit circle.
using UnityEngine;

namespace ControlFreak2
{
    public class TouchJoystick : MonoBehaviour
    {
        Vector2 vector;

        public Vector2 GetVector() => vector;

        public void Move(float x, float y)
        {
            Vector2 v = new Vector2(x, y);
            vector = v.magnitude > 1f ? v.normalized : v;
        }
    }
}
