using UnityEngine;

public class GroundControl : MonoBehaviour
{

	public Renderer rend;
	float scrollSpeed = Flags_Const.speed;
	
	void Start()
	{
		rend = GetComponent<Renderer>();
	}
	
	void Update()
	{
        if (Flags_Const.isPlayerAlive && Flags_Const.gameStarted && !Flags_Const.isGamePaused)
        {
            // Grows with absolute Time.time. At Time.time 6 and speed 0.5 the offset is 1.0, one
            // full texture repeat.
            float offset = Time.time * scrollSpeed / 3f;
            rend.material.mainTextureOffset = new Vector2(0f, -offset);
        }
	}
}
