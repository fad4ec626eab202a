/*
 * Moves the caged character along its local +z while the run is live and plays a call for help
 * when it spawns. On contact with the player it plays the break sound, reports the rescue to
 * Behaviours and hides the model.
 */
using UnityEngine;

public class TakeAmyScript : MonoBehaviour
{
    private bool arrived;
    private float speed = Flags_Const.speed;

    public AudioClip breakcage;
    public AudioClip helpSound;

    AudioSource audio;

	void Start ()
    {
        audio = GetComponent<AudioSource>();
        audio.PlayOneShot(helpSound);
	}
	
	
	void Update ()
    {
        // Movement stops for good once arrived is true.
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused && !arrived)
        {
            transform.Translate(0, 0, speed * 60 * Time.deltaTime);
        }		
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == Flags_Const.playerName)
        {
            audio.PlayOneShot(breakcage);
            // PlayerModel plays its own rescue sound on its next Update and clears this flag.
            PlayerModel.amySaved = true;
            Behaviours.saveAmy();
            GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        }
    }  
}   
