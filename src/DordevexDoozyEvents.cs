using UnityEngine;
using DoozyUI;

public class DordevexDoozyEvents : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
