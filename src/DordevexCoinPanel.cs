/*
 * Awards coins after a catch, but only in real-time mode, marked by a saved StartTime of "0,0".
 * Outside that mode only a pending ForceSave triggers a save. A save happens only if the PlayFab
 * client was logged in when Awake ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexCoinPanel : MonoBehaviour
{
	public bool PlayFabOnline;
	public bool IsRealTime;

	public Text CoinsEarnedText;
	public Text FinalCoinsText;
	public GameObject DoubleCoinsGameObject;
	public GameObject CoinsPanel;

	public int FreeVersionMultiply;
	public int PaidVersionMultiply = 10;
	public bool DoubleCoins;
	private int coinsEarned;
	private DordevexSaveData saveData;
	public bool ForceSave;
	public float WaitTime = 2f;

	private void Awake()
	{
		PlayFabOnline = PlayFab.PlayFabClientAPI.IsClientLoggedIn();
		if (PlayerPrefs.GetString("StartTime") == "0,0")
		{
			IsRealTime = true;
		}
		this.saveData = Object.FindObjectOfType<DordevexSaveData>();
	}

	public void SubmitCoins(int fishSize)
	{
		if (IsRealTime)
		{
			this.DoubleCoinsGameObject.SetActive(false);
			this.FinalCoinsText.gameObject.SetActive(false);
			// Integer division comes first: fishSize 100 gives 100 / 16 = 6, then 6 × 10 = 60
			// coins. Sizes under 16 earn 0.
			this.coinsEarned = fishSize / 16 * PaidVersionMultiply;
			this.CoinsEarnedText.text = this.coinsEarned.ToString();
			this.CoinsPanel.SetActive(true);
			// The funds are added after WaitTime seconds, so the panel shows the amount before the
			// balance changes.
			vp_Timer.In(WaitTime, new vp_Timer.Callback(this.IncreaseFunds), null);
		}
		else if (this.ForceSave)
		{
			SaveData();
		}
	}

	private void IncreaseFunds()
	{
		SIS.DBManager.IncreaseFunds("coins", this.coinsEarned);
		SaveData();
	}

	void SaveData()
	{
		// While offline ForceSave stays set, so a later non-real-time SubmitCoins tries the save
		// again.
		if (!PlayFabOnline)
		{
			return;
		}
		this.saveData.SaveData();
		this.ForceSave = false;
	}
}
