/*
 * Shows or hides the fish finder object, changing state only when activeInHierarchy differs from
 * the requested state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexShowHideFishFinder : MonoBehaviour
{
    public GameObject FishFinderGameObject;
 
    public void Show()
    {
        // activeInHierarchy is false while a parent is inactive, so Show can set the object active
        // while it stays hidden.
        if (!FishFinderGameObject.activeInHierarchy)
        {
            FishFinderGameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        if (FishFinderGameObject.activeInHierarchy)
        {
            FishFinderGameObject.SetActive(false);
        }
    }
}
