/*
 * On start, converts inputFishWeightInOz into a pounds-and-ounces string and a kilograms string
 * with one decimal place.
 */
using UnityEngine;

public class WeightConversion : MonoBehaviour
{

    public string weightInPounds;
    public string weightInKG;

    public int inputFishWeightInOz = 17;

    private float OUNCES_PER_POUND = 16f;
    private float Pounds;
    private float Ounces;
    private float Kilograms;
    private float kilogramTenths;
    private float kilogramsRounded;

    // Use this for initialization
    void Start()
    {

        Pounds = inputFishWeightInOz / OUNCES_PER_POUND;

        Ounces = Pounds * OUNCES_PER_POUND;

        Kilograms = Pounds / 2.2f;

        kilogramTenths = Kilograms * 10;

        // Rounding the tenths and then dividing by ten keeps one decimal: 17 oz is 1.0625 lb,
        // which is 0.483 kg, or 4.83 tenths, which rounds to 5 and gives 0.5kg.
        kilogramsRounded = Mathf.Round(kilogramTenths) / 10;

        // For 17 oz, (int)1.0625 gives 1 lb and 17 % 16 leaves 1 oz, so the text is 1lb 1oz.
        weightInPounds = string.Format("{0}lb {1}oz", (int)Pounds, Mathf.Round(Ounces % OUNCES_PER_POUND));
        weightInKG = string.Format("{0}kg", kilogramsRounded);
    }

}
