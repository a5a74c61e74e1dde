/*
 * Handles store events. Init subscribes this component's handlers to the IAPManager and
 * ShopManager static events, and purchases are handled only after it has been called. A successful
 * purchase plays a sound, records an analytics event with the product ID and marks non-consumable
 * shop items as purchased. Coin-pack IDs also add their amount to the "coins" balance. Failures
 * play the fail sound and show the error when a shop instance exists.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace SIS 
{
	public class DordevexIAPListener : MonoBehaviour 
	{
		public bool DoLog = true;
		public AudioSource audio;
		public AudioClip PurchaseSound;
		public AudioClip FailSound;
		
		/// <summary>
		/// Each call adds another subscription, so calling Init twice makes every handler run twice
		/// per event.
		/// </summary>
		public void Init() 
		{
			if(DoLog)Debug.Log("IAP Initialised!");
			
			IAPManager.inventoryRequestFailedEvent += HandleFailedInventory;
			IAPManager.purchaseSucceededEvent 	+= HandleSuccessfulPurchase;
			IAPManager.purchaseFailedEvent 		+= HandleFailedPurchase;

			ShopManager.itemSelectedEvent 		+= HandleSelectedItem;
			ShopManager.itemDeselectedEvent 	+= HandleDeselectedItem;
		}
		
		public void HandleSuccessfulPurchase(string id)
		{
			audio.PlayOneShot(PurchaseSound);

			Dictionary<string, object> eventXD = new Dictionary<string, object> {
                {"ID", id}
            };
            Analytics.CustomEvent("Purchase Made", eventXD);

			if(IAPManager.isDebug){Debug.Log("HandleSuccessfulPurchase: " + id);}
			IAPObject iap = IAPManager.GetIAPObject(id);
			IAPItem iapItem = null;

			// With no shop instance, iapItem stays null and no item is marked purchased.
			if(ShopManager.GetInstance())
			{
				iapItem = ShopManager.GetIAPItem(id);
			}

			// Consumables such as coin packs are not marked purchased, so they can be bought
			// again.
			if(iapItem != null && iap != null && iap.type != UnityEngine.Purchasing.ProductType.Consumable)
			{
				iapItem.Purchased(true);
			}

			// Each coin-pack ID adds its own amount: the 3000 pack raises "coins" by 3000. Any
			// other ID adds no funds.
			switch (id)
			{
				case "com.DORDEVEX.CarpFishingSimulator.1000Coins":
					DBManager.IncreaseFunds("coins", 1000);
					ShowMessage("1000 coins were added to your balance!");
					break;

				case "com.DORDEVEX.CarpFishingSimulator.3000Coins":
					DBManager.IncreaseFunds("coins", 3000);
					ShowMessage("3000 coins were added to your balance!");
					break;

				case "com.DORDEVEX.CarpFishingSimulator.4000Coins":
					DBManager.IncreaseFunds("coins", 4000);
					ShowMessage("4000 coins were added to your balance!");
					break;

				case "com.DORDEVEX.CarpFishingSimulator.6500Coins":
					DBManager.IncreaseFunds("coins", 6500);
					ShowMessage("6500 coins were added to your balance!");
					break;

				case "com.DORDEVEX.CarpFishingSimulator.9000Coins":
					DBManager.IncreaseFunds("coins", 9000);
					ShowMessage("9000 coins were added to your balance!");
					break;
			}
		}
		
		/// <summary>
		/// Shows nothing when no shop instance exists.
		/// </summary>
		void ShowMessage(string text)
		{
			if(ShopManager.GetInstance())
			{
				ShopManager.ShowMessage(text);
			}
		}
		
		void HandleFailedInventory(string error)
		{
			if(ShopManager.GetInstance())
			{
				ShopManager.ShowMessage(error);
			}
		}
		
		void HandleFailedPurchase(string error)
		{
			audio.PlayOneShot(FailSound);
			if(ShopManager.GetInstance())
			{
				ShopManager.ShowMessage(error);
			}
		}
		
		/// <summary>
		/// The selection handlers only log, and only in debug mode.
		/// </summary>
		void HandleSelectedItem(string id)
		{
			if(IAPManager.isDebug){Debug.Log("Selected: " + id);}
		}
		
		void HandleDeselectedItem(string id)
		{
			if(IAPManager.isDebug){Debug.Log("Deselected: " + id);}
		}
	}
}
