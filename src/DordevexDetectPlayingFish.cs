/*
 * Mirrors the "PlayingFish" and "StopPlayingFish" messages into the PlayingFish flag. It
 * subscribes in Awake and unsubscribes the same handlers in OnDestroy, so the dispatcher holds no
 * handler for a destroyed object.
 */
using com.ootii.Messages;
using UnityEngine;

public class DordevexDetectPlayingFish : MonoBehaviour
{
	public bool PlayingFish;

	private void Awake()
	{
		MessageDispatcher.AddListener("PlayingFish", new MessageHandler(this.DoPlayingFish));
		MessageDispatcher.AddListener("StopPlayingFish", new MessageHandler(this.StopPlayingFish));
	}

	private void OnDestroy()
	{
		MessageDispatcher.RemoveListener("PlayingFish", new MessageHandler(this.DoPlayingFish));
		MessageDispatcher.RemoveListener("StopPlayingFish", new MessageHandler(this.StopPlayingFish));
	}

	private void DoPlayingFish(IMessage rMessage)
	{
		this.PlayingFish = true;
	}

	private void StopPlayingFish(IMessage rMessage)
	{
		this.PlayingFish = false;
	}
}
