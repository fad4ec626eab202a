/*
 * Moves a saw obstacle along its local -x at 60 times the speed captured at spawn; touching the
 * player reports the hit to Behaviours and passes the player object to Behaviours.die.
 */
using UnityEngine;
public class SawScript : MonoBehaviour {

    private float speed = Flags_Const.speed;

    void Start () {

    }


    void Update () {

        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(-speed * 60 * Time.deltaTime, 0, 0);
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
