/*
 * Moves an obstacle along its local -z at 60 times the speed read at spawn, 30 units per second at
 * 0.5, and kills the player on contact through Behaviours.die.
 */
using UnityEngine;


public class ChoukScript : MonoBehaviour
{
    /// <summary>
    /// Captured once at creation, so later speed-ups reach only objects spawned afterwards.
    /// </summary>
    private float speed = Flags_Const.speed;

	void Start () {
	

	}
	

	void Update () {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(0, 0, -speed * 60 * Time.deltaTime);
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
