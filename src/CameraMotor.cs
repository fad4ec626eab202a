/*
 * Follows the tagged player at a fixed offset, eases in from above over the first three seconds,
 * shifts while the static shake value decays, and periodically tilts the view side to side. It
 * also runs the in-game pause, sound and menu buttons. These read and write the static Flags_Const
 * state that other scripts check before moving. Start must run before Update, because it finds the
 * player and records the offset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraMotor : MonoBehaviour
{
    private Transform lookAt;
    public GameObject pausePanel;
    public Button pauseButton,SlideButton;
    public  GameObject loadingPanel;
    public Button sound;
    public Sprite soundOn,soundOff;

    private AudioSource themeSound;
    /// <summary>
    /// Set to 1 by TopSpeed on pickup; Update subtracts 0.5 per second, so one pickup shakes the
    /// camera for about 2 s.
    /// </summary>
    public static float shake;
    /// <summary>
    /// Seconds counter for the tilt cycle; once it reaches 12 the tilt starts, and the invoked
    /// methods set it back to 1.
    /// </summary>
    private float cameraEffect;

    private float animationDuration = 3f;
    private Vector3 animationOffset = new Vector3(0, 3, 3);

	private float shakeAmount = 0.7f;
	private float decreaseFactor = 0.5f;

	Vector3 offsetCam;
	Vector3 moveVector;
	float transition;

	void Start () {
        shake = 0f;
        lookAt = GameObject.FindGameObjectWithTag("Player").transform;
        // Offset taken from scene placement; Update re-adds it every frame so the camera keeps
        // this gap.
        offsetCam = transform.position - lookAt.position;
        pausePanel.SetActive(false);

        themeSound = GetComponent<AudioSource>();
        if (Flags_Const.soundOn)
        {
            themeSound.Play();
        }
        // Statics survive scene loads and the menu scene leaves isGamePaused true, so it is
        // cleared here.
        Flags_Const.isGamePaused = false;
        pauseButton.gameObject.SetActive(true);
        cameraEffect = 1f;
	}

	void Update () {
        if (!Flags_Const.isPlayerAlive)
        {
            pauseButton.gameObject.SetActive(false);
        }
		
		moveVector = lookAt.position + offsetCam;
		// The camera stays at x 0 whatever lane the player is in.
		moveVector.x = 0;
        moveVector.y = Mathf.Clamp(moveVector.y, 1, 6);

        if(transition > 1.0f)
        {
            transform.position = moveVector;
        }
        else
        {
            // transition climbs by 1/3 per second, so after 1.5 s the camera is halfway from 3
            // units above and 3 further along z down to the follow point.
            transform.position = Vector3.Lerp(moveVector + animationOffset, moveVector, transition);
            transition += Time.deltaTime * 1 / animationDuration;
            transform.LookAt(lookAt.position + Vector3.up);
        }

        if (shake > 0)
        {
            // While shaking this replaces the follow position: x becomes the player's x negated, y
            // drops 1.5 and z moves 1 further.
            transform.position = moveVector - new Vector3(lookAt.position.x, 1.5f, -1);

            Debug.Log(offsetCam.ToString());
			shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0;
        }

        if (cameraEffect >= 12 && Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            // Eases toward a 35 degree roll; otherSideCam is scheduled 4 s later to turn toward
            // -35, and endCamEffect back to 0.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(27.154f, 0, 35)), Time.deltaTime * 6);
            Invoke("otherSideCam", 4);
        }
        else
        {
            cameraEffect += Time.deltaTime;
        }
	}

    void otherSideCam()
    {
        cameraEffect = 1f;
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(27.154f, 0, -35)), Time.deltaTime * 6);
        Invoke("endCamEffect", 4);
    }

    void endCamEffect()
    {
        cameraEffect = 1f;
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(27.154f, 0, 0)), Time.deltaTime * 8);       
    }

    public void startTheme()
    {
        if (Flags_Const.soundOn)
        {
            themeSound.Play();
        }
        else
        {
            themeSound.Stop();
        }
    }

    public void pause()
    {
        Flags_Const.isGamePaused = true;
        pausePanel.SetActive(true);
    }
    public void resume()
    {
        Flags_Const.isGamePaused = false;
        pausePanel.SetActive(false);
    }
    public void backToMenu()
    {
        loadingPanel.SetActive(true);
        // Loading panel first, ad at 1.4 s, menu scene at 4 s; Invoke counts scaled time.
        Invoke("showAds", 1.4f);
        Invoke("backHome", 4f);
    }
    void showAds()
    {
        AdsController.showAds();
    }
    void backHome()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    public void soundOnOff()
    {
        // Flips the shared flag first, then startTheme plays or stops the theme to match; the menu
        // reads the same flag.
        if(Flags_Const.soundOn)
        {
            soundDown();
            startTheme();
        }
        else
        {
            soundUp();
            startTheme();
        }
    }

    public void soundDown()
    {
        Flags_Const.soundOn = false;
        sound.GetComponent<Image>().overrideSprite = soundOff;
    }
    public void soundUp()
    {
        Flags_Const.soundOn = true;
        sound.GetComponent<Image>().overrideSprite = soundOn;
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
