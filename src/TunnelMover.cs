/*
 * Moves a tunnel along its local -z at 60 times the speed captured at spawn, only after the intro
 * ends and while unpaused.
 */
using UnityEngine;

public class TunnelMover : MonoBehaviour
{
    private float speed = Flags_Const.speed;

	void Start () {
	
	}
	
	void Update () {
        if (Flags_Const.isPlayerAlive && Flags_Const.gameStarted && !Flags_Const.isGamePaused)
        {
            transform.Translate(0, 0, -speed * 60 * Time.deltaTime);
        }
    }
}
