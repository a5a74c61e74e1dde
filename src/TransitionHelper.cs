/*
 * A coroutine that reports progress from 0 to 1 to a callback once per frame over a set time, then
 * finishes with an exact 1 and an optional completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransitionHelper : MonoBehaviour
{
	public static IEnumerator Transition(float totalTime, Action<float> transition, Action callback = null)
	{
		float startTime = Time.time;
		float endTime = startTime + totalTime;
		if (totalTime > 0f)
		{
			while (Time.time <= endTime)
			{
				float percentage = (Time.time - startTime) / totalTime;
				transition(percentage);
				yield return new WaitForEndOfFrame();
			}
		}
		// This always runs, even when totalTime is zero or negative, so the end state is reached
		// exactly.
		transition(1f);
		if (callback != null)
		{
			callback();
		}
		yield break;
	}
}
