/*
 * Once three seconds have passed since Start, and while the run is live, spawns one obstacle or
 * collectible every 1.5 s. When 20 s of spawn time have built up, a special object takes that
 * slot. The spawned object's tag chooses its height and the range for a random x, and it is placed
 * 90 units ahead in z. PlayerModel also calls createHighRings when a flight starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Obstacles_Points : MonoBehaviour
{
    public GameObject[] collect_obstacle;
    public GameObject[] specialObjects;

    /// <summary>
    /// Time of Start; spawning waits until 3 s past it.
    /// </summary>
    float t;
    float timeElapsed;
    float specialTimeElapsed;

    float spawnCycle = 1.5f;
    float specialSpawnCycle = 20;

    float barUnderY = 0.61f;
    float barUpY = 0.38f;
    float pengY;
    float amyY;
    float goldY = 1.05f;
    float superY = 0.87f;
    float eggmanY = 1.05f;

    float randomPos;
    int ran;
    /// <summary>
    /// These are fields, so a tag not listed in the switch reuses the previous spawn's range while
    /// y falls back to 0.
    /// </summary>
    float min;
    float max;

    GameObject temp;

    static Dictionary<string, int> aw;

    public GameObject instantiateSpecial()
    {
        // The integer Range excludes its upper bound, so only indexes 0 and 1 are picked.
        ran = UnityEngine.Random.Range(0, 2);
        return Object.Instantiate(specialObjects[ran]);
    }

    public void createHighRings(float x)
    {
        GameObject highRings = Object.Instantiate(collect_obstacle[3]);
        // Raised to y 3 and 30 units ahead, at the player's x, so the player can reach it in
        // flight.
        highRings.transform.position = new Vector3(x, 3, 30);
    }

     public  GameObject instantiateObstCollec(int elm = -1)
{
    // Picks an index from 0 to 7; the default -1 means random.
    if (elm == -1) ran = UnityEngine.Random.Range(0, 8);
    else ran = elm;
    return Object.Instantiate(collect_obstacle[ran]);
}

public void position(float x,float y, float z)
{
    // Acts on the most recently spawned object in temp, so it must follow an instantiate call.
    temp.transform.position = new Vector3(x,y,z);
}


void Start () {
		t = Time.time;
	}

	void Update () {

     if(Time.time - t > 3 && Flags_Const.isPlayerAlive && !Flags_Const.isGamePaused)
        {
            float y = 0;
            timeElapsed += Time.deltaTime;
            specialTimeElapsed += Time.deltaTime;
            // Subtracting the cycle rather than zeroing it keeps the overshoot: a frame at 1.52 s
            // leaves 0.02 toward the next spawn.
            if (timeElapsed > spawnCycle)
            {
                string objectTag;
                if(specialTimeElapsed>= specialSpawnCycle)
                {
                    temp = instantiateSpecial();
                    objectTag = temp.transform.tag;
                    // A special spawn also uses up the regular slot, so it replaces that cycle's
                    // normal object.
                    specialTimeElapsed -= specialSpawnCycle;
                    timeElapsed -= spawnCycle;
                }
                else
                {
                    temp = instantiateObstCollec();
                    objectTag = temp.transform.tag;                    
                    timeElapsed -= spawnCycle;
                }

                switch (objectTag)
                {
                    case "bar1Up":
                        {
                            y = 0.2f;
                            min = 0;
                            max = 0.1f;
                            break;
                        }
                    case "bar2Up":
                        {
                            y = pengY;
                            max = -0.6f;
                            min = 0.6f;
                            break;
                        }
                    case "sawObstacle":
                        {
                            // Keeps the prefab's own height.
                            y = temp.transform.position.y;
                            max = 0f;
                            min = 0.1f;
                            break;
                        }
                    case "chwika":
                        {
                            y = 0.9f;
                            max = 0f;
                            min = 0.1f;
                            break;
                        }
                    case "bar3down":
                        {
                            y = 0.5f;
                            min = 0;
                            max = 0.001f;
                            break;
                        }
                    case "takeGold":
                        {
                            y = 0.4f;
                            min = -0.7f;
                            max = 0.1f;
                            break;
                        }
                    case "helpAmy":
                        {
                            y = amyY;
                            min = -0.7f;
                            max = 0.7f;
                            break;
                        }
                    case "takeSuper":
                        {
                            y = temp.transform.position.y;
                            min = -0.7f;
                            max = 0.7f;
                            break;
                        }
                    case "eggman":
                        {
                            y = eggmanY;
                            min = -0.7f;
                            max = 0.7f;
                            break;
                        }
                    case "topSpeed":
                        {
                            y = 0.7f;
                            min = 0.01f;
                            max = -0.01f;
                            break;
                        }
                }
                       randomPos = UnityEngine.Random.Range(min,max);
                        if (temp != null)
                        {
                            position(randomPos, y, 90);
                        }                
                }
            }

    }
}
