/*
 * Shows the head option picked by the static headSelection index, which other code may set. Start
 * activates that head, and Update swaps heads whenever the index differs from the last value it
 * saw.
 */
using UnityEngine;

public class characterCustomisation : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every instance; it must be a valid index into headOptions.
	/// </summary>
	public static int headSelection;
    int previousHeadSelectionValue;
	public GameObject Face;
	
	public GameObject[] headOptions;
	public GameObject[] legsOptions;
	public GameObject[] torsoOptions;
	public GameObject[] armOptions;
	public GameObject[] feetOptions;
	
	// Use this for initialization
	void Start () 
	{
		headOptions[headSelection].SetActive (true);
        previousHeadSelectionValue = headSelection;
        
	}
	
	// Update is called once per frame
	void Update () {
	
        if(headSelection != previousHeadSelectionValue)
        {
            previousHeadSelectionValue = headSelection;
            updateHead();
        }
    }

	void updateHead(){
		// Every head is hidden first, so only the selected one stays visible.
		foreach (GameObject head in headOptions) {
			head.SetActive(false);			
		}
		headOptions [headSelection].SetActive (true);
	}
}
