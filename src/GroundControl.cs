using UnityEngine;

public class GroundControl : MonoBehaviour
{

	public Renderer rend;
	float scrollSpeed = Flags_Const.speed;
	float offset;
	
	void Start()
	{
		rend = GetComponent<Renderer>();
	}
	
	void Update()
	{
        if (Flags_Const.isPlayerAlive && Flags_Const.gameStarted && !Flags_Const.isGamePaused)
        {
            // Grows only while the run goes on. After 6 s at speed 0.5 the offset is 1.0, one full
            // texture repeat.
            offset += Time.deltaTime * scrollSpeed / 3f;
            rend.material.mainTextureOffset = new Vector2(0f, -offset);
        }
	}
}
