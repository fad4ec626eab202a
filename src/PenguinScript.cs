/*
 * Moves a killing obstacle along its local +z at 60 times the speed captured at spawn, and on
 * touching the player hands the player to Behaviours.die.
 */
using UnityEngine;

public class PenguinScript : MonoBehaviour
{
    /// <summary>
    /// Read once when the component is created, so later speed-ups affect only newer spawns.
    /// </summary>
    private float objectSpeed = Flags_Const.speed;

	void Update () {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(0, 0, objectSpeed * 60 * Time.deltaTime);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == Flags_Const.playerName)
        {
            Behaviours.isObstTouched = true;
            Behaviours.die(col.gameObject);
        }
    }
}
