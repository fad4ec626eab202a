/*
 * Controls the player's CharacterController through a three-second intro dance, then running with
 * keyboard or touch steering, jumps, slides, a timed flight and a speed effect. Other scripts
 * trigger the flight, the speed effect and the rescue sound by setting its static flags, which
 * Update picks up. Score is seconds survived and raises the shared Flags_Const.speed at 60 and
 * 140. die stores the best score and resets the shared counters and speed for the next run.
 */
using UnityEngine;   
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerModel : MonoBehaviour
{	
	public static float gravity =12f;    
    /// <summary>
    /// 2.5 in normal running; fly drops it to -0.75 and the airborne branch climbs it back.
    /// </summary>
    public static float verticalMultiplier = 2.5f;
    public static float verticalVelocity;
    public static bool amySaved;
    public Obstacles_Points obpt;

	public CharacterController controller;   
	public Transform camTrans;
	public float speed;

	Vector3 moveVector;

    public static bool isFlying;
	public static bool isJump;
	public static bool isDance;
	public static bool isDead;
    public static bool isMaxSpeed;
	private float t;
	private float score;
	public  Text scoreShow;
    public  Text gameOverScore;
	public Text gameOverHighScore;
    public GameObject cam2;
   
    public AudioClip flySound;
    public AudioClip dieSound;
    public AudioClip amySound;
    public AudioClip maxSpeed;

    private AudioSource Sound;
    float animationDuration = 3f;

	void Start ()
	{
		controller = GetComponent<CharacterController>();
		Flags_Const.isPlayerAlive = true;
		t = Time.time;

        Sound = GetComponent<AudioSource>();
        // Child 2 is the effect shown during fly and topSpeed, so the object needs at least three
        // children.
        transform.GetChild(2).gameObject.SetActive(false);
    }

    public void topSpeed()
    {
        isMaxSpeed = false;
        transform.GetChild(2).gameObject.SetActive(true);
        Sound.PlayOneShot(maxSpeed);
        Invoke("endSpeed", 1.3f);
    }

    public void endSpeed()
    {
        transform.GetChild(2).gameObject.SetActive(false);
        isMaxSpeed = false;
    }

    public void fly()
    {
        cam2.gameObject.SetActive(true);
        // Invoke runs on scaled time, so at 0.2 the 0.7 s until endFly is about 3.5 s of real
        // time.
        Time.timeScale = 0.2f;
        transform.GetChild(2).gameObject.SetActive(true);
        Sound.PlayOneShot(flySound);
        GetComponent<Animator>().Play("fly");
        verticalVelocity = 4.5f;
        // From -0.75, adding 0.25 per airborne frame reaches exactly 2.5 after 13 frames, so the
        // exact comparison in Update ends the recovery.
        verticalMultiplier = -0.75f;
        Invoke("endFly", 0.7f);
    }
    public void endFly()
    {
        cam2.gameObject.SetActive(false);
        Time.timeScale = 1f;
        transform.GetChild(2).gameObject.SetActive(false);
    }

	public void jump()
	{       
        GetComponent<Animator>().Play("jump");
        // Times the multiplier of 2.5, this rises at 10 units per second; gravity 12 brings the
        // velocity to zero after about 0.33 s.
        verticalVelocity = 4f;	        
	}

    public void endJump()
    {
        controller.height = 1.3f;
    }

	public void dance()
	{
        GetComponent<Animator>().Play("shaffeling");
        transform.Rotate(0,0,0);
	}

	public void slide()
	{                     
        controller.height= 0.003f; 
        controller.radius = 0.0015f;
        controller.center = new Vector3(0, 0.003f, 0);
        GetComponent<Animator>().Play("slide");
        // Restores a larger collider after 0.45 s.
        Invoke("afterSlide",0.45f);
	}
    public void afterSlide()
    {
        controller.radius = 0.0033f;
        controller.height = 0.012f;
        controller.center = new Vector3(0, 0.006f, 0);
    }

	public void die()
	{
        Flags_Const.isPlayerAlive = false;      
        GetComponent<Animator>().Play("die");
        Sound.PlayOneShot(dieSound);
        // The saved best is kept unless this run's seconds beat it; with no key yet, the run is
        // stored directly.
        if (PlayerPrefs.HasKey("HighestScore"))
        {
            if (score > PlayerPrefs.GetFloat("HighestScore"))
            {
                PlayerPrefs.SetFloat("HighestScore", score);
            }
        }
        else
        {
            PlayerPrefs.SetFloat("HighestScore", score);
        }
        gameOverScore.text = "Your Score : " + ((int)score).ToString();
        gameOverHighScore.text = "Highest Score : " +((int)PlayerPrefs.GetFloat("HighestScore")).ToString();
        Flags_Const.savedAmy = 0;
        Flags_Const.superRings = 0;
        Flags_Const.rings = 0;
        // Cleared so the check at the end of Update calls die only once per request.
        isDead = false;
        Flags_Const.gameStarted = false;
        // Statics outlive the scene, so without this the next run would start at the raised speed.
        Flags_Const.speed = 0.5f;
	}

	void Update ()
	{
        if (amySaved)
        {
            // Set by TakeAmyScript on contact; the sound is played here once and the flag cleared.
            Sound.PlayOneShot(amySound);
            amySaved = false;
        }
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
        score += Time.deltaTime;
        scoreShow.text = ((int)score).ToString();        
        // At 60 s the speed becomes 0.6 and at 140 s 0.75; movers read it at spawn, so only later
        // spawns move faster.
        if (score >= 60 && score < 140)
        {
            Flags_Const.speed = 0.6f;
        }
        else if(score >=140)
        {
            Flags_Const.speed = 0.75f;
        }
        
        // Score still counts during these 3 s, but the return skips input and movement.
        if (Time.time - t < animationDuration)
        {
            GetComponent<Animator>().Play("gangnaming");
            return;
        }
        Flags_Const.gameStarted = true;
        Flags_Const.isPlayerAlive = true;

        if (controller.isGrounded) {
            GetComponent<Animator>().Play("run");
            if (Input.GetButton("Jump"))
             {
                jump();
             }
            if (isDance) dance();
            // Runs on the first grounded frame after the pickup; topSpeed clears the flag.
            if (isMaxSpeed) topSpeed();
            if(isFlying)
            {
               fly();
                obpt.createHighRings(transform.position.x);
            }
        } else
        {
            // After a flight the multiplier climbs 0.25 per frame with only a small fall applied;
            // once it is back at 2.5, isFlying ends and normal gravity applies.
            if (verticalMultiplier != 2.5f)
            {
                verticalMultiplier += 0.25f;
                verticalVelocity -= Time.deltaTime;
            }
            else
            {              
                isFlying = false;             
                verticalVelocity -= gravity * Time.deltaTime;
            }
        } 
		moveVector = Vector3.zero;
		moveVector.x = Input.GetAxisRaw("Horizontal") * speed;
        // Touch overrides the keyboard axis: the lower half steers by screen side and the upper
        // half jumps when grounded; touches on UI are ignored.
        if(Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            if(Input.mousePosition.y < Screen.height/2)
            {
                if (Input.mousePosition.x > Screen.width / 2)
                {
                    moveVector.x = speed;
                }
                else
                {
                    moveVector.x = -speed;
                }
            }
            else if (controller.isGrounded)
            {
                jump();
            }
        }       

		if (isFlying)
		{
			moveVector.y = 5.5f;
		}
		else
		{
			moveVector.y = verticalVelocity * verticalMultiplier;
		}
        // The player never moves in z; the world moves toward it.
        moveVector.z = 0;
        controller.Move (moveVector * Time.deltaTime);
        
    }
        // Outside the alive check, so a set isDead is handled even when paused.
        if (isDead) die();
    }   
}
