/*
 * When enabled with DoVibrate set, vibrates the device, then uses vp_Timer to run again after a
 * random delay between Time.x and Time.y, repeating without end.
 */
using UnityEngine;

public class DordevexRandomVibrate : MonoBehaviour
{
    public bool DoVibrate = false;
    public Vector2 Time = new Vector2(3, 10);

    void OnEnable()
    {
        if (DoVibrate) Vibrate();
    }

    void Vibrate()
    {
        Handheld.Vibrate();
        vp_Timer.In(Random.Range(Time.x, Time.y), Vibrate);
    }
}
