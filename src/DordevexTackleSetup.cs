/*
 * Drives the tackle setup screen. On enable it resets the bait and rig lists and finds the scene's
 * gear spawner, session details, float depth and per-rod bait data objects. It also shows only the
 * rod 2, rod 3, spod and boat buttons whose tackle entries are set to spawn. Sending a setup
 * copies the selected list entries into a rod's bait data and the session summary, and turns that
 * rod's button green. ExitButton hides the screen only once every visible rod has been sent.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using com.ootii.Messages;
using UnityEngine.UI;
using I2.Loc;
using UIWidgets;
using Combu;
using SIS;

[System.Serializable]
public class DordevexTackleItem {
  public string Name;
  public GameObject Prefab;
  public Vector3 Offset;
  public Vector3 RotationOffset;
  public bool SpawnItem = true;
}

public class DordevexTackleSetup : MonoBehaviour {

  [BoxGroup("Settings")]
  public bool DoLog;

  [Title("Buttons")]
  [BoxGroup("UI Elements")]
  public GameObject Rod1Button;
  [BoxGroup("UI Elements")]
  public GameObject Rod2Button;
  [BoxGroup("UI Elements")]
  public GameObject Rod3Button;
  [BoxGroup("UI Elements")]
  public GameObject SpodButton;
  [BoxGroup("UI Elements")]
  public GameObject BoatButton;

  [Title("Panels")]
  [BoxGroup("UI Elements")]
  public GameObject FloatRodPanel;
  [BoxGroup("UI Elements")]
  public GameObject Rod1Panel;
  [BoxGroup("UI Elements")]
  public GameObject Rod2Panel;
  [BoxGroup("UI Elements")]
  public GameObject Rod3Panel;
  [BoxGroup("UI Elements")]
  public GameObject SpodPanel;
  [BoxGroup("UI Elements")]
  public GameObject BoatPanel;
  [BoxGroup("UI Elements")]
  public Slider FloatDepthSlider;
  [BoxGroup("UI Elements")]
  public Text FloatDepthText;

  [BoxGroup("UI Elements")]
  [Title("List Views")]
  public ListView FloatRodBaitListView;

  [BoxGroup("UI Elements")]
  public ListView Rod1BaitListView;
  [BoxGroup("UI Elements")]
  public ListView Rod1RigListView;
  [BoxGroup("UI Elements")]
  public ListView Rod2BaitListView;
  [BoxGroup("UI Elements")]
  public ListView Rod2RigListView;
  [BoxGroup("UI Elements")]
  public ListView Rod3BaitListView;
  [BoxGroup("UI Elements")]
  public ListView Rod3RigListView;

  private spawnGear SpawnGearScript;
  /// <summary>
  /// RodNSent means a setup was sent to that rod since the last reset. RodNOk is set by ExitButton
  /// once the rod counts as done. RevertButtonColors clears both.
  /// </summary>
  private bool Rod1Sent;
  private bool Rod2Sent;
  private bool Rod3Sent;
  private bool Rod1Ok;
  private bool Rod2Ok;
  private bool Rod3Ok;
  private baitData rod1BaitData;
  private baitData rod2BaitData;
  private baitData rod3BaitData;
  private Button Rod1But;
  private Button Rod2But;
  private Button Rod3But;
  /// <summary>
  /// Taken from rod 1's button in OnEnable and used to restore all three rod buttons.
  /// </summary>
  private Color ButtonColor;
  private DordevexSessionDetails SessionDetails;
  /// <summary>
  /// The order matters because SwitchPanel indexes into it: 0 is the float rod panel, 1 to 3 are
  /// rods 1 to 3, 4 is spod and 5 is boat.
  /// </summary>
  private List<GameObject> Panels;
  private bool UsingFloatRod;
  private DordevexFloatDepth floatDepthScript;

  /// <summary>
  /// Held in metres. ShowDepth multiplies it by 3.28084 to display feet.
  /// </summary>
  [HideInInspector]
  public float FloatDepth = 0.0f;
  private string translatedLabel;

  /// <summary>
  /// Runs every time the screen is enabled, so list selections go back to the first entry each
  /// time. The named objects rod1Bait, rod2Bait and rod3Bait must exist in the scene.
  /// </summary>
  private void OnEnable() {

    Panels = new List<GameObject> {FloatRodPanel, Rod1Panel, Rod2Panel, Rod3Panel, SpodPanel, BoatPanel};
    FloatRodBaitListView.Select(0);
    Rod1BaitListView.Select(0);
    Rod1RigListView.Select(0);
    Rod2BaitListView.Select(0);
    Rod2RigListView.Select(0);
    Rod3BaitListView.Select(0);
    Rod3RigListView.Select(0);
    SpawnGearScript = FindObjectOfType<spawnGear>();
    SessionDetails = FindObjectOfType<DordevexSessionDetails>();

    if (floatDepthScript == null) {
      floatDepthScript = FindObjectOfType<DordevexFloatDepth>();
    }

    rod1BaitData = GameObject.Find("rod1Bait").GetComponent<baitData>();
    rod2BaitData = GameObject.Find("rod2Bait").GetComponent<baitData>();
    rod3BaitData = GameObject.Find("rod3Bait").GetComponent<baitData>();
    Rod1But = Rod1Button.GetComponent<Button>();
    Rod2But = Rod2Button.GetComponent<Button>();
    Rod3But = Rod3Button.GetComponent<Button>();
    ButtonColor = Rod1But.image.color;

    // Names are matched exactly, and entries with other names are ignored. Rod 1's button is never
    // hidden here. "Float Rod" decides whether rod 1 gets the float setup and panel.
    for (int i = 0; i < SpawnGearScript.TackleItems.Length; i++) {
      string itemName = SpawnGearScript.TackleItems[i].Name;
      if (itemName == "Rod2") {
        Rod2Button.SetActive(SpawnGearScript.TackleItems[i].SpawnItem);
      } else if (itemName == "Rod3") {
        Rod3Button.SetActive(SpawnGearScript.TackleItems[i].SpawnItem);
      } else if (itemName == "Spod") {
        SpodButton.SetActive(SpawnGearScript.TackleItems[i].SpawnItem);
      } else if (itemName == "Baitboat") {
        BoatButton.SetActive(SpawnGearScript.TackleItems[i].SpawnItem);
      } else if (itemName == "Float Rod") {
        UsingFloatRod = SpawnGearScript.TackleItems[i].SpawnItem;
      }
    }

    translatedLabel = ScriptLocalization.Get("Float Depth");

    // Init runs 0.2 seconds later rather than during OnEnable.
    vp_Timer.In(0.2f, Init);
  }

  private void Init() {
    // SwitchPanel maps 1 to either the float rod panel or rod 1's panel. A depth of 1.0 displays
    // as 3.3 ft.
    SwitchPanel(1);
    ShowDepth(1.0f);
  }

  /// <summary>
  /// Numbers other than 1 to 3 do nothing.
  /// </summary>
  public void UseSetup(int rodNumber) {
    if (rodNumber == 1) {
        SendtoRod1();
    } else if (rodNumber == 2) {
        SendtoRod2();
    } else if (rodNumber == 3) {
        SendtoRod3();
    }
  }

  public void SendtoRod1() {
    // The summary reads "rig / bait". In the float branch the rig is always "Float", and the depth
    // chosen with ShowDepth is pushed to the float depth script.
    if (!UsingFloatRod) {
      Rod1Sent = true;
      rod1BaitData.baitName = Rod1BaitListView.DataSource[Rod1BaitListView.SelectedIndex];
      rod1BaitData.RigType = Rod1RigListView.DataSource[Rod1RigListView.SelectedIndex];
      SessionDetails.rod1Bait = string.Format("{0} / {1}", rod1BaitData.RigType, rod1BaitData.baitName);
      Rod1But.image.color = Color.green;
    } else {
      Rod1Sent = true;
      rod1BaitData.baitName = FloatRodBaitListView.DataSource[FloatRodBaitListView.SelectedIndex];
      rod1BaitData.RigType = "Float";
      SessionDetails.rod1Bait = string.Format("{0} / {1}", rod1BaitData.RigType, rod1BaitData.baitName);
      if (floatDepthScript == null) {
        floatDepthScript = FindObjectOfType<DordevexFloatDepth>();
      }
      floatDepthScript.FloatDepth = FloatDepth;
      Rod1But.image.color = Color.green;
    }
  }

  public void SendtoRod2() {
    Rod2Sent = true;
    rod2BaitData.baitName = Rod2BaitListView.DataSource[Rod2BaitListView.SelectedIndex];
    rod2BaitData.RigType = Rod2RigListView.DataSource[Rod2RigListView.SelectedIndex];
    SessionDetails.rod2Bait = string.Format("{0} / {1}", rod2BaitData.RigType, rod2BaitData.baitName);
    Rod2But.image.color = Color.green;
  }

  public void SendtoRod3() {
    Rod3Sent = true;
    rod3BaitData.baitName = Rod3BaitListView.DataSource[Rod3BaitListView.SelectedIndex];
    rod3BaitData.RigType = Rod3RigListView.DataSource[Rod3RigListView.SelectedIndex];
    SessionDetails.rod3Bait = string.Format("{0} / {1}", rod3BaitData.RigType, rod3BaitData.baitName);
    Rod3But.image.color = Color.green;
  }

  public void ExitButton() {

    if (Rod1Sent) {
      Rod1Ok = true;
    } else {
      Rod1But.image.color = Color.red;
    }

    // Rods whose buttons are hidden count as done without being sent. A visible rod that was not
    // sent turns red.
    if (Rod2Button.activeInHierarchy) {
      if (Rod2Sent) {
        Rod2Ok = true;
      } else {
        Rod2But.image.color = Color.red;
      }
    } else {
      Rod2Ok = true;
    }

    if (Rod3Button.activeInHierarchy) {
      if (Rod3Sent) {
        Rod3Ok = true;
      } else {
        Rod3But.image.color = Color.red;
      }
    } else {
      Rod3Ok = true;
    }

    // Ok flags persist across calls until the reset, so a later click can complete the check after
    // missing rods are sent.
    if (Rod1Ok && Rod2Ok && Rod3Ok) {
      RevertButtonColors();
      gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Also clears the sent and ok flags, so the next opening of the screen starts fresh.
  /// </summary>
  void RevertButtonColors() {
    Rod1But.image.color = ButtonColor;
    Rod1Sent = false;
    Rod1Ok = false;
    Rod2But.image.color = ButtonColor;
    Rod2Sent = false;
    Rod2Ok = false;
    Rod3But.image.color = ButtonColor;
    Rod3Sent = false;
    Rod3Ok = false;
  }

  public void SwitchPanel(int panelIndex) {

    for (int i = 0; i < Panels.Count; i++) {
      Panels[i].SetActive(false);
    }

    // Index 1 means "rod 1", shown as the float panel when the float rod is used. Any other index
    // selects that panel directly, for example 4 shows SpodPanel.
    if (panelIndex == 1) {
      if (UsingFloatRod) {
        Panels[0].SetActive(true);
      } else {
        Panels[1].SetActive(true);
      }
    } else {
      Panels[panelIndex].SetActive(true);
    }
  }

  public void ShowDepth(float depth) {
    FloatDepth = depth;
    // For example, depth 2.0 gives the translated label followed by ": 6.6 ft".
    FloatDepthText.text = string.Format("{0}: {1:F1} ft", translatedLabel, FloatDepth * 3.28084f);
  }
}
