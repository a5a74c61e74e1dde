/*
 * Retags this object every frame by its distance to the object tagged "Landing Net". It gets
 * NormalTag at MinimumDistanceToNet or more and TooCloseTag when nearer, so lookups by NormalTag
 * miss it while it is close to the net.
 */
using UnityEngine;

public class DordevexCloseToNet : MonoBehaviour
{
	private GameObject landingNetGameObject;

	public string NormalTag = "Hookbait";

	public string TooCloseTag = "Untagged";

	public float MinimumDistanceToNet = 5f;

	private void Start()
	{
		this.landingNetGameObject = GameObject.FindGameObjectWithTag("Landing Net");
		if (this.landingNetGameObject == null)
		{
			Debug.LogError("Error: No landing net found. " + base.gameObject.name);
		}
	}

	private void Update()
	{
		// Needs the landing net found in Start. If it was missing, Start only logs an error and
		// this line then fails every frame.
		float distanceToNet = Vector3.Distance(this.landingNetGameObject.transform.position, base.transform.position);
		if (distanceToNet >= this.MinimumDistanceToNet)
		{
			base.gameObject.tag = this.NormalTag;
		}
		else
		{
			base.gameObject.tag = this.TooCloseTag;
		}
	}
}
