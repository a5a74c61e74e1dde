/*
 * Holds a reference to a backup window object; its Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexShowHideBackupArea : MonoBehaviour
{
    public GameObject BackupWindowGameObject;

    void Start ()
    {
		
	}

}
