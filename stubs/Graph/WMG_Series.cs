// Stand-in for the graph library's series: the points that the graph draws are kept (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class WMG_List<T> : List<T>
{
    public void SetList(IEnumerable<T> values) { Clear(); AddRange(values); }
}

public class WMG_Series : MonoBehaviour
{
    public WMG_List<Vector2> pointValues = new WMG_List<Vector2>();
}
