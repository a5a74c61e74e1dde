/*
 * Tilts this object with the right joystick every frame, easing toward the target angle, and
 * switches whether the joystick thumb stays put while rod control is on.
 */
using UnityEngine;

public class TestTilt : MonoBehaviour {



    public ETCJoystick rightJoystick;
    public bool ReturnToCenter;
    public bool SmoothMove = true;
    public float SmoothSpeed = 10f;
    public float tiltAngle = 60.0f;
    public bool controlRod;



	// Use this for initialization
	void Start () {
       

    }




    // Update is called once per frame
    void Update () {



        // Full deflection gives plus or minus tiltAngle. For example, axisX 0.5 with 60 degrees
        // targets Euler(0, 30, -30), and Slerp by deltaTime × SmoothSpeed covers about 16% of the
        // remaining gap per frame at 60 fps.
        float tiltAroundX = rightJoystick.axisY.axisValue * tiltAngle;
        float tiltAroundY = rightJoystick.axisX.axisValue * tiltAngle;
        float tiltAroundZ = (rightJoystick.axisX.axisValue * -1) * tiltAngle;


        Quaternion target = Quaternion.Euler(tiltAroundX, tiltAroundY, tiltAroundZ);

        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * SmoothSpeed);

    }


    public void startRodControl() {
        controlRod = true;

        if (ReturnToCenter == false)
        {
            rightJoystick.IsNoReturnThumb = true;
        }

    }


    public void stopRodControl() {
        controlRod = false;

        if (ReturnToCenter == false)
        {
            rightJoystick.IsNoReturnThumb = false;
        }

        //Reset position
        transform.localEulerAngles = new Vector3(0, 0, 0);

    }


}
