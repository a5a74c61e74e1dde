/*
 * Derives a fish's power, energy and stamina once at start, each as its size times its own margin,
 * so size alone scales all three.
 */
using UnityEngine;

public class FishStats : MonoBehaviour{

    public float fishSize;
    public float fishPower;
    public float fishEnergy;
    public float fishStamina;

    public float powerMargin = 0.15f;
    public float energyMargin = 0.15f;
    public float staminaMargin = 0.15f;

	// Use this for initialization
    void Start ()
    {
        // With the default 0.15 margin, a size of 20 gives power 3.
        fishPower = fishSize * powerMargin;
        fishEnergy = fishSize * energyMargin;
        fishStamina = fishSize * staminaMargin;

    }

}
