/*
 * Handles a single ring's pickup; it has no movement of its own.
 */
using UnityEngine;

public class TakeRing : MonoBehaviour {
    float objectSpeed = Flags_Const.speed;


	void Update () {
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == Flags_Const.playerName)
        {
            Behaviours.getRing();
            AudioSource audio = GetComponent<AudioSource>();
            audio.Play();
            // Hiding the sprite instead of destroying the object lets the sound play out.
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }

}
