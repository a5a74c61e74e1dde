/*
 * Each time the first Rewired player presses "Landing Net", this object snaps to the Player-tagged
 * object's position plus offset and copies that object's rotation.
 */
using Rewired;
using UnityEngine;

public class DordevexNetControl : MonoBehaviour {
    GameObject playerChar;
    Player player;
    public Vector3 offset;

    void OnEnable() {
        // Both lookups are done once on enable and then kept, so a Player-tagged object must exist
        // at that point.
        if (playerChar == null) {
            playerChar = GameObject.FindGameObjectWithTag("Player");
        }
        if (player == null) {
            player = ReInput.players.GetPlayer(0);
        }
    }

    // Update is called once per frame
    void Update() {
        if (player.GetButtonDown("Landing Net")) {
            // offset is in world space, so it does not turn with the player.
            transform.position = playerChar.transform.position + offset;
            transform.rotation = playerChar.transform.rotation;
        }
    }
}
