/*
 * Places a powerup every 5 s at a fixed point ahead, and puts a tunnel in that slot instead once
 * more than 19 s have gathered on the tunnel timer.
 */
using UnityEngine;

public class TemplesCreator : MonoBehaviour
{
    public GameObject powerup;
    public GameObject tunnel;

    float spawnCycle = 5;
    float tunnelCycle = 19;

    float timeElapsed;
    float timeElapsedTunnel;

    GameObject temp;
  
	void Start () {
		temp = null;
	}
	
	void Update () {
        if (Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            timeElapsed += Time.deltaTime;
            timeElapsedTunnel += Time.deltaTime;
            if (timeElapsed > spawnCycle)
            {
                if (timeElapsedTunnel > tunnelCycle)
                {
                    temp = Object.Instantiate(tunnel);
                    temp.transform.position = new Vector3(0.13f, 6.65f, 80);
                    timeElapsedTunnel -= tunnelCycle;
                    // Subtracting two cycles delays the next spawn: a tunnel at about 20 s leaves
                    // timeElapsed near -5, so the next powerup comes at about 30 s.
                    timeElapsed -= 2 * spawnCycle;
                }
                else
                {
                    temp = Object.Instantiate(powerup);
                    temp.transform.position = new Vector3(-0.04f, 2.45f, 58.63f);
                    timeElapsed -= spawnCycle;
                }
            }
        }
    }
}
