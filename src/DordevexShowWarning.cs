/*
 * Activates warningPanel when ShowWarning runs; that method is private, and Start is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexShowWarning : MonoBehaviour
{
    public GameObject warningPanel;

    void Start ()
    {
		
	}

    void ShowWarning()
    {
        warningPanel.SetActive(true);
    }

}
