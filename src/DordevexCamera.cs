/*
 * Pairs a Camera with a name so that DordevexCameraManager can enable it by name.
 */
using UnityEngine;

public class DordevexCamera : MonoBehaviour
{
	public Camera camera;

	public string CameraName;
}
