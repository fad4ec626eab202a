/*
 * Moves a large ring along its local -z and, when the player's collider enters, plays its sound
 * and reports the pickup to Behaviours.
 */
using UnityEngine;

public class SuperRing : MonoBehaviour
{
    private float speed = Flags_Const.speed;
	void Start ()
    {
	
	}
	
	void Update ()
    {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            transform.Translate(0, 0, -speed * 60 * Time.deltaTime);
        }        
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == Flags_Const.playerName)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
            Behaviours.getSuperRing();
            // Only the mesh is hidden; the object stays, so its AudioSource can finish playing.
            GetComponentInChildren<MeshRenderer>().enabled = false;
        }
    }

}
