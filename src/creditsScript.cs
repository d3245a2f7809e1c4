using UnityEngine;

public class creditsScript : MonoBehaviour {
	
	public bool playit;
	// Use this for initialization
	void Start ()
	{
		// Anchors the collider at the screen's top-left corner in world space.
		Vector3 topLeft;
		topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelHeight, 0));
		GetComponent<BoxCollider2D>().center = new Vector2(topLeft.x, topLeft.y);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// playit is a one-shot request that waits until any current clip finishes.
		if(playit == true && audio.isPlaying == false)
		{	
			audio.Play();
			playit = false;
		}
	}
}
