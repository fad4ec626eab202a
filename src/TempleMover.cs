/*
 * Moves scenery along its local -z once the intro is over, and destroys it after its x or z falls
 * to -20.
 */
using UnityEngine;

public class TempleMover : MonoBehaviour
{
    float objectSpeed = Flags_Const.speed;

	void Update () {
        if (Flags_Const.isPlayerAlive && Flags_Const.gameStarted && !Flags_Const.isGamePaused)
        {
            transform.Translate(0, 0, -objectSpeed * 60 * Time.deltaTime);
        }

        // Runs even while paused or after death.
        if (transform.position.x <= -20 || transform.position.z <= -20) Object.Destroy(this.gameObject);
    }
}
