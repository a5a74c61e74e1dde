/*
 * Forwards this object's trigger enter, stay and exit events, with the same collider, to target by
 * SendMessage. Another object can then react to this collider's triggers.
 */
using UnityEngine;

public class DordevexTriggerEvent : MonoBehaviour {

  public GameObject target;

  Collider ThisCollider;

  void Awake () {
    ThisCollider = GetComponent<Collider>();
  }

  void OnTriggerEnter (Collider collider) {
    if (target != null) {
      // DontRequireReceiver means a target without a matching method raises no error.
      target.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
    }
  }

  void OnTriggerStay (Collider collider) {
    if (target != null) {
      target.SendMessage("OnTriggerStay", collider, SendMessageOptions.DontRequireReceiver);
    }
  }

  void OnTriggerExit (Collider collider) {
    if (target != null) {
      target.SendMessage("OnTriggerExit", collider, SendMessageOptions.DontRequireReceiver);
    }
  }
}
