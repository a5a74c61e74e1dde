/*
 * Turns the boat's engine effects on or off from the Accel and Steer values set on this component.
 * Any input beyond ±0.1 counts as running. The effects switch only when the running state changes,
 * so the audio is not restarted every frame.
 */
using UnityEngine;

public class DordevexBaitBoatFx : MonoBehaviour
{
    public AudioSource audioSource;
    public ParticleEmitter emitter;
    public ParticleEmitter emitter2;
    /// <summary>
    /// Throttle and steering input written from outside; values within ±0.1 are treated as idle.
    /// </summary>
    public float Accel;
    public float Steer;
    private bool MotorRunning;

    void Update ()
    {
        if (Accel < -0.1f || Accel > 0.1f || Steer < -0.1f || Steer > 0.1f)
        {
            if (!MotorRunning) StartMotor();
        }
        else if (MotorRunning)
        {
            StopMotor();
        }
    }
    public void StartMotor()
    {
        MotorRunning = true;
        emitter.emit = true;
        emitter2.emit = true;
        audioSource.Play();
    }

    public void StopMotor()
    {
        MotorRunning = false;
        emitter.emit = false;
        emitter2.emit = false;
        audioSource.Stop();
    }
}
