/*
 * Moves a bar obstacle along its local -z at 60 times the speed captured at spawn; when the
 * player's collider enters, it flags the hit in Behaviours and calls Behaviours.die with the
 * player.
 */
using UnityEngine;

public class bartranslate : MonoBehaviour
{
    private float objectSpeed = Flags_Const.speed;

       void Start () {
	
	}

	void Update () {

	    if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused) {
			transform.Translate (0, 0, -objectSpeed * 60 * Time.deltaTime);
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
