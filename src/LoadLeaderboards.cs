/*
 * Declares an empty MonoBehaviour, so attaching it adds no behaviour.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class LoadLeaderboards : MonoBehaviour {

	
}
