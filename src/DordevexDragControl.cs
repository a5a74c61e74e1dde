/*
 * Lets the player step reel drag between settings 1 and 10, mirroring the value into the PlayMaker
 * global float "Drag: Reel 1" and into a label, with a click sound for each step.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

public class DordevexDragControl : MonoBehaviour {

	public AudioClip ReelDragSound;
	public AudioSource audioSource;
	public Text NumberText;

	FsmFloat DragGlobal;

	/// <summary>
	/// Starts at 5 to match the label and StartValue set in Start. Each step moves CurrentDragValue
	/// by Increments, so with the defaults setting 1 is 100 and setting 10 is 1000.
	/// </summary>
	int DragSetting = 5;

	public float StartValue = 500;
	public float Increments = 100;
	public float CurrentDragValue;

	void Start()
	{
		DragGlobal = FsmVariables.GlobalVariables.FindFsmFloat("Drag: Reel 1");	// because only one reel and one rod

		NumberText.text = "5";
		CurrentDragValue = StartValue;
		DragGlobal.Value = CurrentDragValue;
	}
	
	public void IncreaseDrag()
	{
		// At either limit the call does nothing, and no sound plays.
		if(DragSetting < 10)
		{
			DragSetting++;		
			audioSource.PlayOneShot(ReelDragSound);
			NumberText.text = DragSetting.ToString();
			CurrentDragValue = CurrentDragValue + Increments;
			DragGlobal.Value = CurrentDragValue;
		}
	}
	
	public void DecreaseDrag()
	{
		if(DragSetting > 1)
		{
			DragSetting--;
			audioSource.PlayOneShot(ReelDragSound);
			NumberText.text = DragSetting.ToString();
			CurrentDragValue = CurrentDragValue - Increments;
			DragGlobal.Value = CurrentDragValue;
		}
	}	
}
