/*
 * Declares an empty component marked to run in edit mode; it has no behaviour of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DordevexNameParent : MonoBehaviour {

}
