/*
 * Plays the shared click AudioSource on the scene object "_Button Audio" whenever this object's
 * Toggle changes value, on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexToggleSounds : MonoBehaviour {

    [SerializeField] Toggle MyToggle;
    AudioSource source;

    void Awake() {
      MyToggle = GetComponent<Toggle>();
      source = GameObject.Find("_Button Audio").GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start () {
        MyToggle.onValueChanged.AddListener( a => {ClickSound();} );
    }

    void ClickSound() {
      source.Play();
    }
}
