/*
 * Lets UI buttons step through the project's quality levels, wrapping at either end. Each choice
 * is applied, shown as a localized label and saved under the PlayerPrefs key in playerprefsName,
 * so Start can restore it next time.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DordevexSwitchQuality : MonoBehaviour {

  string[] names;
  public string playerprefsName;
  public Text label;
  int selectedQuality = 1;


	// Use this for initialization
  void Start() {
    names = QualitySettings.names;
    if (PlayerPrefs.HasKey(playerprefsName)) {
      selectedQuality = PlayerPrefs.GetInt(playerprefsName);
      SetValue(selectedQuality);
    }
  }

  public void ValueUp() {
    selectedQuality++;
    if (selectedQuality > names.Length - 1) {
      selectedQuality = 0;
    }
    SetValue(selectedQuality);
  }

  public void ValueDown() {
    selectedQuality--;
    if (selectedQuality < 0) {
      selectedQuality = names.Length - 1;
    }
    SetValue(selectedQuality);
  }

  /// <summary>
  /// Both the label and the saved value use the same index, so names must keep the order Unity
  /// gives QualitySettings.names.
  /// </summary>
  void SetValue(int level) {

    label.text = ScriptLocalization.Get(names[level]);
    QualitySettings.SetQualityLevel(level, true);
    PlayerPrefs.SetInt(playerprefsName, level);
  }
}
