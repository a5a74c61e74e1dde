/*
 * On creation it plays one randomly chosen splash clip through the attached AudioSource. It then
 * schedules this component's removal after waitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class splashScript : MonoBehaviour
{
	public AudioClip[] splashSounds;

	public float waitTime = 2f;

	private void Start()
	{
		// The integer Random.Range excludes its upper bound, so any index into splashSounds can be
		// picked.
		int clipIndex = Random.Range(0, this.splashSounds.Length);
		base.GetComponent<AudioSource>().PlayOneShot(this.splashSounds[clipIndex], 1f);
		UnityEngine.Object.Destroy(this, this.waitTime);
	}

	private void Update()
	{
	}

	private IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds(this.waitTime);
		yield break;
	}
}
