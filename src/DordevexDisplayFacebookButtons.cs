/*
 * Holds a list of button objects. The class has no logic of its own.
 */
using UnityEngine;

public class DordevexDisplayFacebookButtons : MonoBehaviour
{
	public GameObject[] Buttons;
}
