/*
 * Forwards messages to the Unity log or error log. DoLog silences both.
 */
using UnityEngine;

public class DordevexDebugMessage : MonoBehaviour
{
	public bool DoLog = true;

	public void DebugMessage(string message)
	{
		if (this.DoLog)
		{
			Debug.Log(message);
		}
	}

	public void DebugErrorMessage(string message)
	{
		if (this.DoLog)
		{
			Debug.LogError(message);
		}
	}
}
