// Stand-in for the Energy Bar Toolkit bar: the value that the bar shows (nothing is drawn).
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueCurrent;
}
