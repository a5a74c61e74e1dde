using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public DordevexSimpleRodReel CurrentSimpleRodReel;
	public DordevexFishBase CurrentFishBase;

    public GameObject FishHeldPosition;
    public GameObject FishReleasePosition;
	public bool HoldingRod;
    // Initialize the singleton instance.
    void Awake() {
        // If there is not already an instance of GameManager, set it to this.
        if (Instance == null) {
            Instance = this;
        }
        //If an instance already exists, destroy whatever this object is to enforce the singleton.
        else if(Instance != null) {
            Destroy(gameObject);
        }
        //Start Init
        StartCoroutine(Init());     
    }

    IEnumerator Init() {
        yield return null;

    }
}
