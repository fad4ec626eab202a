/*
 * Drives the main menu: it shows the stored best score, the banner ad, the tutorial panel and the
 * theme music, and it stores the chosen character before loading the game scene. Sound toggling
 * writes the same static flag the game scene's camera reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainMenuManager : MonoBehaviour
{ 
    public Text highestscore;
    public Button sound;
	public Sprite soundOn,soundOff; 
    private AudioSource theme;

    public GameObject tutorial;

    public int character_id = 0;
    public GameObject selectChar;

	void Start ()
	{
        // Writes a default of 0 the first time the game runs.
        if(!PlayerPrefs.HasKey("selected_char"))
        {
            PlayerPrefs.SetInt("selected_char", 0);
        }
        AdsController.showBanner();
        // Left true here; CameraMotor.Start in the game scene sets it back to false.
        Flags_Const.isGamePaused = true;
		theme = GetComponent<AudioSource>();
        if (Flags_Const.soundOn)
        {
            theme.Play();
        }



        // GetFloat yields 0 when no score was saved yet; the cast drops the fraction, so 87.9 s
        // shows as 87.
        highestscore.text = "Highest Score : " + (int)PlayerPrefs.GetFloat("HighestScore");
        tutorial.SetActive(false);        

    }

	void Update ()
	{
	}

    public void rateUs()
    {
        Application.OpenURL("market://details?id=com.lordeNo.sonic_fight_shadow_run");
    }

    public void startTheme()
    {
        if (Flags_Const.soundOn)
        {
            theme.Play();
        }
        else
        {
            theme.Stop();
        }
    }

    public void openTutorial()
    {
        tutorial.SetActive(true);
    }

    public void closeTutorial()
    {
        tutorial.SetActive(false);
    }

	public void quit () {
		Application.Quit();
	}

	public void goToGame ()
	{
        selectChar.SetActive(true);
	}

    public void soundOnOff()
    {
        if (Flags_Const.soundOn)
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
        Debug.Log(Flags_Const.soundOn);
    }
    public void soundUp()
    {
        Flags_Const.soundOn = true;
        sound.GetComponent<Image>().overrideSprite = soundOn;
        Debug.Log(Flags_Const.soundOn);
    }

    /// <summary>
    /// Flags_Const.Start reads this id back after GameScene loads.
    /// </summary>
    public void select_char(int id)
    {
        AdsController.hideBanner();
        PlayerPrefs.SetInt("selected_char",id);
        SceneManager.LoadSceneAsync("GameScene");
    }
}
