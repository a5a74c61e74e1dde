/*
 * Turns a whole-ounce fish weight into pounds as a float, kilograms rounded to one decimal, and
 * display strings in pounds-and-ounces and in kilograms. All of these are written to PlayMaker
 * variables when the state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("DORDEVEX")]
[HutongGames.PlayMaker.Tooltip("Convert a fishes weight in Ounces to lbs oz and kg formats.")]
public class fishWeightConvertor : FsmStateAction
{
    [RequiredField]
    [HutongGames.PlayMaker.Tooltip("Input fish weight in Ounces")]
    public FsmInt inputFishWeightInOz;

    [HutongGames.PlayMaker.Tooltip("Output fish weight string in lbs oz")]
    public FsmString weightInPounds;

    [HutongGames.PlayMaker.Tooltip("Output fish weight string in kg")]
    public FsmString weightInKG;

    [HutongGames.PlayMaker.Tooltip("Output fish weight float in kg")]
    public FsmFloat massInKG;

    [HutongGames.PlayMaker.Tooltip("Output fish weight float in Pounds")]
    public FsmFloat Pounds;

    private float Ounces;

    private float Kilograms;

    private float kilogramTenths;

    private float kilogramsRounded;

    private float OUNCES_PER_POUND = 16;

    public override void OnEnter()
    {
        // The int is divided by a float field, so no fraction is lost: 40 oz gives 2.5 lb.
        Pounds.Value = inputFishWeightInOz.Value / OUNCES_PER_POUND;
        Ounces = Pounds.Value * OUNCES_PER_POUND;
        // Uses 2.2 lb per kilogram; 2.5 lb gives about 1.136 kg, which is scaled to tenths,
        // rounded and divided back to give 1.1.
        Kilograms = Pounds.Value / 2.2f;
        kilogramTenths = Kilograms * 10f;
        kilogramsRounded = Mathf.Round(kilogramTenths) / 10f;
        massInKG.Value = kilogramsRounded;
        // Whole pounds come from truncation and ounces from the remainder of the total, so 40 oz
        // formats as 2lb 8oz and the kg string as 1.1kg.
        weightInPounds.Value = string.Format("{0}lb {1}oz", (int)Pounds.Value, Mathf.Round(Ounces % OUNCES_PER_POUND));
        weightInKG.Value = string.Format("{0}kg", kilogramsRounded);
        Finish();
    }
}
