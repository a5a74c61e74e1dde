// Stand-in for Unity's UnityEngine.Input: the touch count, tilt, mouse buttons and pointer position that the host
// feeds in.
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] mouse = new bool[3];
        public static int touchCount { get; set; }
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => mouse[button];
        public static void SetMouseButton(int button, bool down) => mouse[button] = down;
    }
}
