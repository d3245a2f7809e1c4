/*
 * Plays one-shot sounds on request: when one of the five flags is set, Update waits until the
 * AudioSource is idle, plays the matching clip and clears that flag.
 */
using UnityEngine;

public class animationScript : MonoBehaviour
{

	public GameObject GameOvered;

	public bool suspension;
	public bool suspensionOUT;
	public bool flap;
	public bool hit;
	public bool jump;

	public AudioClip suspSound;
	public AudioClip suspOUTSound;
	public AudioClip jumpSound;
	public AudioClip flapSound;
	public AudioClip hitsound;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if(suspension == true && audio.isPlaying == false)
		{
			// An object tagged enemyBody never plays the suspension sound and keeps that flag set.
			if(tag != "enemyBody")
			{
				audio.clip = suspSound;
	            audio.Play();
				suspension = false;
			}
		}
		
		if(flap == true && audio.isPlaying == false)
		{	
			audio.clip = flapSound;
            audio.Play();
			flap = false;
		}
		
		if(hit == true && audio.isPlaying == false)
		{	
			audio.clip = hitsound;
            audio.Play();
			hit = false;
		}
		
		if(jump == true && audio.isPlaying == false)
		{
			audio.clip = jumpSound;
            audio.Play();
			jump = false;
		}
		
		if(suspensionOUT == true && audio.isPlaying == false)
		{
			audio.clip = suspOUTSound;
            audio.Play();
			suspensionOUT = false;
		}

		
	}

	void FixedUpdate()
	{ 
	}
	
	void OnCollisionEnter2D(Collision2D collider)
	{
		// Only the player body reacts: touching an enemyBody collider sets GameOver on the
		// BGLooper of GameOvered.
		if(tag == "playerBody")
		{
			if(collider.collider.tag == "enemyBody")
			{
				GameOvered.GetComponent<BGLooper>().GameOver = true;
			}
		}
	}
}
