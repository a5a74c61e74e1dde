/*
 * Holds a reflection probe reference and a cubemap reference; its Start and Update do nothing.
 */
using UnityEngine;

public class DordevexReflectionToCubeMap : MonoBehaviour
{

	public ReflectionProbe probe;
	public Cubemap cubeMap;
	
	void Start () {
		
	}
	

	void Update () {
		
	}
	
	
}
