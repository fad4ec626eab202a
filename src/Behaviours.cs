/*
 * Copies the Inspector-assigned labels and panel into static fields in Start, so static calls from
 * other scripts can update the ring, super ring and Amy counters. The other static methods only
 * set PlayerModel flags. Start must run before the counter methods are called. Once isObstTouched
 * is set, Update schedules gameOver two seconds later, which shows the panel and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Behaviours : MonoBehaviour {

	public Text tempring;
	public Text tempsuperring;
	public Text tempamy;
	static public Text ringShower;
	static public Text superRingShower;
	static public Text amyShower;

	public GameObject gameOverPaneltemp;
	static public GameObject gameOverPanel;

	static public bool isObstTouched=false;

	// Use this for initialization
	public void Start () {
		ringShower = tempring;
		superRingShower = tempsuperring;
		amyShower = tempamy;
		gameOverPanel = gameOverPaneltemp;
		// The panel stays hidden until gameOver activates it.
		gameOverPanel.SetActive (false);
	}
	
	// Update is called once per frame
	public void Update () {
		if(isObstTouched){
			Invoke ("gameOver", 2);
		}
	}

	public void gameOver(){
		gameOverPanel.SetActive (true);
		isObstTouched = false;
	}

	// player behaviours
	static public void die(GameObject go){
		PlayerModel.isDead = true;
	}
	static public void fly(){
		PlayerModel.isFlying = true;
	}
	static public void jump(){
		PlayerModel.isJump = true;
	}
	static public void getRing(){
		// The counter increments before display, so a count of 4 shows "5".
		Flags_Const.rings++;
		ringShower.text = Flags_Const.rings.ToString ();

	}
	static public void getSuperRing(){
		Flags_Const.superRings++;
		superRingShower.text = Flags_Const.superRings.ToString ();

	}
	static public void saveAmy(){
		Flags_Const.savedAmy += 1;
		amyShower.text = Flags_Const.savedAmy.ToString ();
	}
	static public void dance(){
		PlayerModel.isDance = true;
	}
}
