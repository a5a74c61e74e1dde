// Stand-in for EasyTouch and its on-screen joystick: the stick's axes hold the values that the host sets (the
// thumb returns to the centre on release unless IsNoReturnThumb); activated and visible are kept.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>Placeholder: the namespace is only imported.</summary>
    public class EasyTouch { }
}

public class ETCAxis
{
    public float axisValue;
}

public class ETCJoystick : MonoBehaviour
{
    public bool activated = true;
    public bool visible = true;
    public bool IsNoReturnThumb;
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();

    /// <summary>The host's thumb: moves the stick, or lets it go (x and y 0) which centres it unless it keeps its place.</summary>
    public void Move(float x, float y)
    {
        if (!activated) return;
        if (x == 0f && y == 0f && IsNoReturnThumb) return;
        axisX.axisValue = x;
        axisY.axisValue = y;
    }
}
