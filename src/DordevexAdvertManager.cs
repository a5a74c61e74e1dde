/*
 * In the free version only, counts catches and calls ShowInterstitialAdvert once every
 * ShowAdvertAfterCaughtFish catches, then restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;
public class DordevexAdvertManager : MonoBehaviour
{
    public bool IsFreeVersion;
    [Tooltip("How many fish a player needs to catch before an advert is shown. 1 = show advert every fish caught.")]
    public int ShowAdvertAfterCaughtFish = 1;
    /// <summary>
    /// Catches counted since the last advert; reset to 0 at Start and each time an advert is shown.
    /// </summary>
    public int CurrentFishCaught;
    // Use this for initialization
    void Start ()
    {
        CurrentFishCaught = 0;
    }
	
	public void AddCatchCount()
    {
        if (IsFreeVersion == true)
        {
            // With ShowAdvertAfterCaughtFish = 3, the first two catches raise the count to 1 and
            // then 2, and the third resets it and shows the advert; a value of 1 or less shows one
            // on every catch.
            if (CurrentFishCaught + 1 >= ShowAdvertAfterCaughtFish)
            {
                CurrentFishCaught = 0;
                ShowInterstitialAdvert();
            }
            else
            {
                CurrentFishCaught++;
            }
        }
    }

    void ShowInterstitialAdvert()
    {
    }

    public void ShowRewardAdvert()
    {
    }
}
