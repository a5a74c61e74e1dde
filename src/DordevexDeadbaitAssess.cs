/*
 * Checks a bait against a rig. It is correct when both names contain "Deadbait" or neither does,
 * and incorrect when only one does. The match is a case-sensitive substring search.
 */
using UnityEngine;

public class DordevexDeadbaitAssess : MonoBehaviour
{
	public bool DoLog = true;

	public bool RigCorrect(string BaitName, string RigName)
	{
		if (BaitName.Contains("Deadbait") && RigName.Contains("Deadbait"))
		{
			if (this.DoLog)
			{
				Debug.Log("Rig is correct!");
			}
			return true;
		}
		if (!BaitName.Contains("Deadbait") && !RigName.Contains("Deadbait"))
		{
			if (this.DoLog)
			{
				Debug.Log("Rig is correct!");
			}
			return true;
		}
		if (this.DoLog)
		{
			Debug.Log("Rig is incorrect!");
		}
		return false;
	}
}
