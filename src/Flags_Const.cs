/*
 * Holds the static state that every mover, spawner and the player read each frame, and on scene
 * start keeps only the character chosen in the menu active. Start resets the run flags and turns
 * the selected_char preference into playerName, which the trigger scripts compare against collider
 * names. It then deactivates the other two characters. Update keeps cam2 on the chosen one.
 */
using UnityEngine;

public class Flags_Const : MonoBehaviour
{
    public static bool isPlayerAlive;   //player  
    public static float verticalVelocity;
    public static bool gameStarted;    
    public static string playerName;
	/// <summary>
	/// How far a mover goes in 1/60 s; movers scale it by Time.deltaTime.
	/// </summary>
	public static float speed = 0.5f;

    public static int rings;
    public static int superRings;
    public static int savedAmy;

    public static bool soundOn = true;
    public static bool isGamePaused;
    public GameObject cam2;

	void Start () {
        isPlayerAlive = true;
        gameStarted = false;
        PlayerModel.verticalVelocity = 0f;
        // Ids 0, 1 and 2 each keep one character; any other id falls to default and behaves like
        // 0.
        switch(PlayerPrefs.GetInt("selected_char"))
        {
            case 0:
                playerName = "Sonic";
                GameObject.Find("Amy").SetActive(false);
                GameObject.Find("Shadow").SetActive(false);
                cam2.transform.position = GameObject.Find("Sonic").transform.position;
                break;

            case 1:
                playerName = "Shadow";
                GameObject.Find("Amy").SetActive(false);
                GameObject.Find("Sonic").SetActive(false);
                cam2.transform.position = GameObject.Find("Shadow").transform.position;
                break;

            case 2:
                playerName = "Amy";
                GameObject.Find("Sonic").SetActive(false);
                GameObject.Find("Shadow").SetActive(false);
                cam2.transform.position = GameObject.Find("Amy").transform.position;
                break;
            default:
                playerName = "Sonic";
                GameObject.Find("Amy").SetActive(false);
                GameObject.Find("Shadow").SetActive(false);
                cam2.transform.position = GameObject.Find("Sonic").transform.position;
                break;
        }

	}
	

	void Update () {
        // GameObject.Find only finds active objects, so this works because the chosen character
        // was left active.
        cam2.transform.position = GameObject.Find(playerName).transform.position;

	}
}
