/*
 * Carries a group of rings along its local -z at 2.5 times the base speed, 75 units per second at
 * 0.5, and destroys it once z reaches -15.
 */
using UnityEngine;

public class RingBulk : MonoBehaviour
{

    public float objectSpeed = Flags_Const.speed;

	void Start () {
	
	}
	
	void Update () {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(0, 0, -(objectSpeed * 2.5f * 60 * Time.deltaTime));
        }
        if (this != null)
        {
            // Checked even while paused.
            if (transform.position.z <= -15) Object.Destroy(this.gameObject);
        }
    }
}
