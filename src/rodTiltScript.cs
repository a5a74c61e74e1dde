/*
 * Tilts this object from the device accelerometer while enabled. startRodTilt records the current
 * reading as the zero point. Each frame then smooths the reading, scales it by speed, subtracts
 * the calibration and writes clamped X and Y euler angles.
 */
using UnityEngine;

public class rodTiltScript : MonoBehaviour
{
    private bool doTilt;
    public float speed = 350f;
    public float filter = 1.5f;
    public float minXAngle = -80.0f;
    public float maxXAngle = 80.0f;
    public float minYAngle = -80.0f;
    public float maxYAngle = 80.0f;
    private float xCalib;
    private float yCalib;
    private Vector3 calibration = new Vector3(0, 0, 0);
    private Vector3 accel = new Vector3(0, 0, 0);

    void Start()
    {
        accel = Input.acceleration;
    }

    void Update()
    {
        if (doTilt)
        {
            doTilting();
        }
    }

    void doTilting()
    {
        // The Lerp acts as a low-pass filter: at 60 fps with a filter of 1.5, each frame moves
        // about 2.5% of the way toward the new reading.
        accel = Vector3.Lerp(accel, Input.acceleration, filter * Time.deltaTime);

        // The accelerometer's y drives pitch and its x drives yaw.
        Vector3 tilt = new Vector3(accel.y, accel.x, 0);

        tilt = tilt * speed;
        tilt -= calibration;

        transform.localEulerAngles = new Vector3(ClampAngle(tilt.x, minXAngle, maxXAngle), ClampAngle(tilt.y, minYAngle, maxYAngle), 0);
    }

    void calibrateTilt()
    {
        calibration = new Vector3(Input.acceleration.y * speed, Input.acceleration.x * speed, 0);
    }

    public void startRodTilt()
    {
        calibrateTilt();
        doTilt = true;
    }

    public void stopRodTilt()
    {
        doTilt = false;
    }

    /// <summary>
    /// Works in signed degrees. An angle of 350 with limits of -80 and 80 becomes -10, passes the
    /// clamp and is returned as 350. Angles from 90 through 270 keep their 0 to 360 value, so 200
    /// clamps to 80.
    /// </summary>
    public float ClampAngle(float angle, float min, float max)
    {
        if (angle < 90 || angle > 270)
        {
            if (angle > 180)
            {
                angle -= 360;
            }

            if (max > 180)
            {
                max -= 360;
            }

            if (min > 180)
            {
                min -= 360;
            }

        }
        angle = Mathf.Clamp(angle, min, max);

        if (angle < 0)
        {
            angle += 360;
        }

        return angle;
    }
}
