/*
 * Moves this object along negative z during play, and sets the player flying when the player
 * enters its trigger.
 */
using UnityEngine;

public class BarDownScript : MonoBehaviour {

	private float objectSpeed=Flags_Const.speed;

	// Update is called once per frame
	void Update () {
		if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
			transform.Translate (0, 0, -objectSpeed * 60 * Time.deltaTime); // speed 
	}

	public void OnTriggerEnter(Collider col) {
		if (col.gameObject.name == Flags_Const.playerName) {
			Behaviours.fly();

		}
	}
}
