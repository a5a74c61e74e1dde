/*
 * Rotates this object with the first Rewired player's look axes. Vertical look accumulates into
 * pitch and horizontal look into yaw, each scaled by PCSensitivity and clamped to its limits.
 */
using UnityEngine;
using Rewired;

public class DordevexTestRod : MonoBehaviour {

  private Player rewiredPlayer;
  private float X;
  private float Y;
  private float Z;
  public float PCSensitivity = 50f;
  public Vector2 XLimits = new Vector2(-60f, 30f);
  public Vector2 YLimits = new Vector2(-60f, 60f);
  public Vector2 ZLimits = new Vector2(-60f, 60f);

	// Use this for initialization
  void Start() {
    rewiredPlayer = ReInput.players.GetPlayer(0);
  }

  // Update is called once per frame
  void Update() {
    X += rewiredPlayer.GetAxis("LookY") * PCSensitivity;
    X = Mathf.Clamp(X, XLimits.x, XLimits.y);
    Y += rewiredPlayer.GetAxis("LookX") * PCSensitivity;
    Y = Mathf.Clamp(Y, YLimits.x, YLimits.y);
    // Roll mirrors yaw, so a yaw of 30 gives a roll of -30.
    Z = -Y;
    transform.localEulerAngles = new Vector3(X, Y, Z);
  }
}
