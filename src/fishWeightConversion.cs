/*
 * Formats an integer ounce weight as pounds and ounces plus kilograms to one decimal place.
 * Intermediate values pass through static fields, so calls share that state.
 */
using UnityEngine;

public static class fishWeightConversion{

	// 16 ounces 1 pound
	static float OUNCES_PER_POUND = 16f;
	static float Pounds;
	static float Ounces;
	static float Kilograms;
	static float kilogramTenths;
	static float kilogramsRounded;
	static string weightInPounds;
	static string weightInKG;
	
	public static string convert (int ouncesInt)
	{
		Pounds = (float)ouncesInt / OUNCES_PER_POUND;
		Ounces = Pounds * OUNCES_PER_POUND;
		Kilograms =  Pounds / 2.2f; // 1 kilogram is roughly 2.2 pounds
		
		kilogramTenths = Kilograms * 10;
		kilogramsRounded = Mathf.Round (kilogramTenths) / 10;

		// For 40 ounces, 2.5 lb truncates to 2 and 40 % 16 gives 8 oz, while 2.5 / 2.2 ≈ 1.136 kg
		// rounds to 1.1, which yields "2lb 8oz (1.1kg)".
		weightInPounds = ((int)Pounds).ToString () + "lb " + Mathf.Round (Ounces % OUNCES_PER_POUND).ToString () + "oz";
		weightInKG = kilogramsRounded.ToString () + "kg";
		
		return weightInPounds + " (" + weightInKG + ")"; 
		
	}

}
