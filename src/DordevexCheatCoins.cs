/*
 * On click, adds amount (10000 by default) to the "coins" currency through SIS.DBManager.
 */
using UnityEngine;

public class DordevexCheatCoins : MonoBehaviour {
	public int amount = 10000;

	public void Clicked() {
		SIS.DBManager.IncreaseFunds("coins", this.amount);
	}
}
