/*
 * Holds tackle settings for three rods: hook and bait sizes, lead weight, zig length, line
 * strength, test curve, and rig colour and name. The fields are static, so they belong to the
 * class rather than to any instance and keep their values when scenes change. Start and Update do
 * nothing.
 */
using UnityEngine;

public class tackleData : MonoBehaviour
{
    //Rod 1
    public static int rod1HookSize;
    public static int rod1BaitSize;
    public static float rod1LeadWeight;
    public static float rod1ZigLength;
    public static float rod1LineStrength;
    public static float rod1TestCurve;
    public static string rod1RigColour;
    public static string rod1RigName;
    //Rod 2
    public static int rod2HookSize;
    /// <summary>
    /// Rod 2 repeats rod 1's eight fields, and rod 3 below does the same.
    /// </summary>
    public static int rod2BaitSize;
    public static float rod2LeadWeight;
    public static float rod2ZigLength;
    public static float rod2LineStrength;
    public static float rod2TestCurve;
    public static string rod2RigColour;
    public static string rod2RigName;
    //Rod 3
    public static int rod3HookSize;
    public static int rod3BaitSize;
    public static float rod3LeadWeight;
    public static float rod3ZigLength;
    public static float rod3LineStrength;
    public static float rod3TestCurve;
    public static string rod3RigColour;
    public static string rod3RigName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
