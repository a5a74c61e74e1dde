/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class DordevexImportItems : MonoBehaviour
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
