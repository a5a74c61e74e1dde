/*
 * MonoBehaviour with no members; attaching it adds no behaviour.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppPurchaseManager : MonoBehaviour {


}
