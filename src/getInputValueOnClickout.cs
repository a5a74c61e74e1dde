/*
 * Holds a one-space default string; OnSelect acts on neither selection state.
 */
using UnityEngine;
using UnityEngine.UI;

public class getInputValueOnClickout : MonoBehaviour {
    public string textValue = " " ;

    void OnSelect(bool isSelected){
        if (!isSelected){
        }
    }

}
