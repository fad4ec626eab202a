/*
 * Moves a powerup along its local -x at 60 times the speed read at spawn, only while alive and
 * unpaused.
 */
using UnityEngine;

public class PowerupScript : MonoBehaviour
{
    float objectSpeed = Flags_Const.speed;

	void Update () {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(-objectSpeed * 60 * Time.deltaTime, 0, 0);
        }
    }
}
