/*
 * Times how long a "Fish"-tagged collider stays inside this trigger. Past MaxTimeInNet seconds, it
 * sends "Fish Caught" once and disables netting. After a "Fish Released" message, netting is
 * enabled again 10 seconds later.
 */
using UnityEngine;
using com.ootii.Messages;

public class DordevexLandingNet : MonoBehaviour
{
	public float TimeInNet;
	public float MaxTimeInNet = 1;

	bool CanNet = true;

	bool InNet;

	void Start()
	{
		TimeInNet = 0;
		MessageDispatcher.AddListener("Fish Released", FishReleased);
	}

	void OnDestroy()
	{
		MessageDispatcher.RemoveListener("Fish Released", FishReleased);
	}

	void FixedUpdate()
	{
		if(InNet && CanNet)
		{
			// Read inside FixedUpdate, Time.deltaTime is the fixed step, so this adds up physics
			// time.
			TimeInNet += Time.deltaTime;
		}

		// The test is strict and uses CanNet: with the default of 1, the fish must stay just over
		// a second, and the catch fires only once until reset.
		if(TimeInNet > MaxTimeInNet && CanNet)
		{
			FishCaught();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Fish" && CanNet)
		{
			InNet = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Fish")
		{
			InNet = false;
			// Leaving the net resets the time, so the stay must be unbroken.
			TimeInNet = 0;
		}
	}

	void FishCaught()
	{
		CanNet = false;
		MessageDispatcher.SendMessage("Fish Caught");
		TimeInNet = 0;
	}

	void FishReleased(IMessage rMessage)
	{
		// Netting stays disabled for 10 seconds after a release.
		vp_Timer.In(10, ResetNet);
	}

	void ResetNet()
	{
		CanNet = true;
		TimeInNet = 0;
	}
}
