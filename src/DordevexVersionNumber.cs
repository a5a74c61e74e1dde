/*
 * Sets this object's Text to the application version prefixed with "v", such as "v1.0".
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexVersionNumber : MonoBehaviour {

  Text versionText;

	// Use this for initialization
  void Awake() {
    versionText = GetComponent<Text>();
    versionText.text = string.Format("v{0}", Application.version);
  }

}
