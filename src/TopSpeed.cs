/*
 * Moves a pickup along its local +y. Touching the player starts a 2 s camera shake and sets
 * PlayerModel.isMaxSpeed, which runs the speed effect on the player's next grounded frame.
 */
using UnityEngine;

public class TopSpeed : MonoBehaviour {
    private float objectSpeed = Flags_Const.speed;
	
	void Update () {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(0,objectSpeed * 60 * Time.deltaTime, 0);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == Flags_Const.playerName)
        {
            CameraMotor.shake = 1;
            PlayerModel.isMaxSpeed = true;
        }
    }
}
