/*
 * After a catch, waits Delay seconds and then shows the catch panels; on release it hides them
 * again. It notifies the shared DordevexInput at each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DordevexReleaseFish : MonoBehaviour
{

    public bool SkipUnderwaterCamera = false;
    public float Delay = 2f;
    public GameObject FishCaughtPanel;
    public GameObject CatchDetailsPanel;

    DordevexInput input;

    // Use this for initialization
    void Start()
    {
        input = FindObjectOfType<DordevexInput>();
    }

    public void FishCaught()
    {
        StartCoroutine(ShowCatchDetails());
    }

    System.Collections.IEnumerator ShowCatchDetails()
    {
        yield return new WaitForSeconds(Delay);
        input.FishCaught();
        FishCaughtPanel.SetActive(true);
        CatchDetailsPanel.SetActive(true);
    }

    public void ReleaseFish()
    {
        // With SkipUnderwaterCamera set, release leaves the panels visible and sends nothing to
        // the input object.
        if (!SkipUnderwaterCamera)
        {
            FishCaughtPanel.SetActive(false);
            CatchDetailsPanel.SetActive(false);
            input.FishReleased();
            input.NotPlayingFish();
        }

    }

    public void SwitchCamera()
    {

    }
}
