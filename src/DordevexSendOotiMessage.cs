/*
 * Broadcasts the given message name through the ootii MessageDispatcher with no payload.
 */
using UnityEngine;
using com.ootii.Messages;

public class DordevexSendOotiMessage : MonoBehaviour
{
    public void SendMessage(string name)
    {
        MessageDispatcher.SendMessage(name);
    }
}
