// Stand-in for WhiteCat's tween Interpolator: an easing setting that the reel's inspector holds; nothing reads it.
using System;

namespace WhiteCat
{
    [Serializable]
    public class Interpolator
    {
    }
}
