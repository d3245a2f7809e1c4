/*
 * Moves the player's van and runs its power-up states. FixedUpdate pushes it right on every
 * unpaused physics step. Update turns touches into a ground jump, a flap boost or a suspension
 * toggle, depending on the status string. When status holds a power-up that Update has not applied
 * yet, Update applies it once. The self-rescheduling innerSeconds timer then starts the warning at
 * tick 4 and calls recover at timeToRecover. Pausing stores the velocity and kinematic flag and
 * restores them on resume.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;



public class PlayerScript : MonoBehaviour
{
	/// <summary>
	/// Force pushed rightwards on every unpaused physics step, even before gameStarted is set.
	/// </summary>
	public int forwardSpeed;
	public float maxSpeed = 5f;
	public Vector2 forwardForce = new Vector2(0,0);
	/// <summary>
	/// Force added for a ground jump, on entering flap, and in gameOver's final toss.
	/// </summary>
	public Vector2 jumpForce = new Vector2(0,0);
	
	public GameObject statusGui;
	/// <summary>
	/// "normal", "flap" and "suspension" select how touches act; "gameOvered" stops the forward
	/// force and keeps Update from applying a status.
	/// </summary>
	public string status = "normal";
	
	/// <summary>
	/// Set when a ground jump fires and cleared when a touch ends, so holding a finger down gives a
	/// single jump.
	/// </summary>
	public bool jumpButton;
	/// <summary>
	/// Gate for flap boosts: set by a boost, cleared by a lifted touch and, while flapping, by the
	/// next physics step.
	/// </summary>
	public bool pressedButton = true;
	/// <summary>
	/// Ticks after which a power-up ends; past it the internal counter wraps.
	/// </summary>
	private int timeToRecover = 8;
	
	public GameObject itemSystem;
	public GameObject accelSystem;
	public GameObject deathSystem;
	
	public AudioClip itemSound;
	public AudioClip accelSound;
	public AudioClip shroomSound;
	public AudioClip colidSound;
	public AudioClip powerOff;
	public bool pause;
	
	/// <summary>
	/// Captured on the first paused frame only; velocityIsSaved keeps later paused frames from
	/// overwriting them.
	/// </summary>
	private Vector2 velocityPaused;
	private bool velocityIsSaved;
	private bool kinematicPaused;
	/// <summary>
	/// True once Update has applied the current power-up; recover, gameOver and the stretch and
	/// sausage exits clear it so the next one gets applied.
	/// </summary>
	private bool changeStatus;
	private int animTrack;
	/// <summary>
	/// Makes the next innerSeconds tick reset timeIntern instead of counting.
	/// </summary>
	private bool CancelTime;
	/// <summary>
	/// Seconds counted by innerSeconds, restarted from 0 whenever a power-up is applied.
	/// </summary>
	private int timeIntern;
	
	private GameObject kombi; //Kombi
	private GameObject road;
	
	/// <summary>
	/// Transparent and opaque white, used to hide and show statusGui.
	/// </summary>
	private Color alpha1;
	private Color alpha2;
	public bool gameStarted;
	public bool trip;

	// Use this for initialization
	void Start ()
	{
		alpha1 = new Color(1,1,1,0);
		alpha2 = new Color(1,1,1,1);
		// The indicator stays hidden until a power-up is applied.
		statusGui.GetComponent<SpriteRenderer>().color = alpha1;
		// Update and the collision handler read and write this child's Animator flags, so it must
		// be found before they run.
		kombi = transform.FindChild("moving").gameObject;
		// Starts the one-second tick; innerSeconds reschedules itself on every path, so it needs
		// no further calls.
		Invoke("innerSeconds", 1);
	}

	void statera()
	{
		if(status == "normal"){

		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		//PAUSE
		
		if(pause)
		{	
			// Saves once per pause and zeroes motion; making the body kinematic stops gravity and
			// forces from moving it while paused.
			if(velocityIsSaved == false)
			{
				//salvando
				
				velocityPaused = rigidbody2D.velocity;
				
				rigidbody2D.velocity = new Vector2(0,0);
				kinematicPaused = rigidbody2D.isKinematic;
				rigidbody2D.isKinematic = true;
				velocityIsSaved = true;
			}
			
			// A left click (or a tap mapped to the mouse) clears pause; the return skips all input
			// and status handling while paused.
			if(Input.GetMouseButtonDown(0))
			{
				pause = false;
			}
			
			return;
		}
		else
		{	
			if(velocityIsSaved == true)
			{
				// Restores the saved velocity on the first unpaused frame.
				rigidbody2D.velocity = velocityPaused;
				// Only undoes the pause's own change: startScript may free the van during a pause on the title.
				if(kinematicPaused == false)
				{
					rigidbody2D.isKinematic = false;
				}
				velocityIsSaved = false;
			}
		}
		//FIM DO PAUSE
		
		if(changeStatus == false && status != "normal" && status != "gameOvered")
		{	
			// Runs once per power-up: timeIntern restarts so tick 4 and timeToRecover count from
			// here, and the indicator is shown.
			changeStatus = true;
			timeIntern = 0;
			if(status == "flap")
			{
				flapIt(true);
			}
			else if (status == "suspension")
			{
				suspendIt(true);
			}
			statusGui.GetComponent<SpriteRenderer>().color = alpha2;
		}
		
		
		// Each touch is handled separately; any touch ending clears both gates, even while another
		// finger is still down.
		for (int i= 0; i < Input.touchCount; i++) {
			
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				
				jumpButton = false;
				pressedButton = false;
				
			}
			
			//Apertou a tela!
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{	
				
				if(status == "normal" )
				{	
					// The grounded flag is set again only by landing in OnCollisionEnter2D;
					// zeroing vertical speed first gives every jump the same push.
					if(kombi.transform.GetComponent<Animator>().GetBool("grounded") == true)
					{	
						if(jumpButton == false)
						{
							jumpButton = true;
							rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
							rigidbody2D.AddForce(jumpForce);
							
							kombi.transform.GetComponent<Animator>().SetBool("onAir", true);
							kombi.transform.GetComponent<Animator>().SetBool("grounded", false);
						}
					}
				}
				else if(status == "flap")	
				{
					// Vertical speed is zeroed and then raised by 10, so each boost sets it to
					// exactly 10, whether the van was falling or rising.
					if(pressedButton == false)
					{	
						pressedButton = true;
						rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
						rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y + 10);
					}
				}
				else if(status == "suspension")	
				{
					// animTrack alternates: suspendIt(true) leaves 1 and suspendIt(false) leaves
					// 2, so successive taps switch between the two poses.
					if(animTrack == 2)
					{	
						suspendIt(true);
					}
					else
					{
						suspendIt(false);
					}
				}
			}
		}
		
		// Ceiling clamp: above y 6.5 the van is put back at 6.5 with no vertical speed.
		if(transform.position.y > 6.5)
		{	
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
			transform.position = new Vector3(transform.position.x, 6.5f, transform.position.z);
		}
		
	}
	
	void FixedUpdate()
	{ 
		if(status == "gameOvered" || pause == true)
		{
			return;
		}
		
		// Applied before the gameStarted check, so the van is pushed forward before the game
		// starts too.
		rigidbody2D.AddForce(Vector2.right * forwardSpeed);
		
		if(gameStarted == false)
		{
			return;
		}
		
		// While flapping, the gate reopens every physics step, which allows at most one boost per
		// step.
		if(status == "flap")
		{
			if(pressedButton == true)
			{
				pressedButton = false;
			}
		}

	}
	
	void aJump()
	{
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
	}
	void OnTriggerExit2D(Collider2D collider)
	{
	}
	/// <summary>
	/// Landing on eternalFloor or on anything tagged enemy while airborne plays the hit sound and
	/// marks the van grounded, re-enabling the jump. A landing while flapping ends flap through
	/// recover and makes the next tick reset timeIntern.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collider)
	{
		if(collider.gameObject.name == "eternalFloor" || collider.gameObject.tag == "enemy")
		{
			if(kombi.transform.GetComponent<Animator>().GetBool("grounded") == false)
			{ 
				audio.clip = colidSound;
				audio.Play();
				kombi.transform.GetComponent<Animator>().SetBool("onAir", false);
				kombi.transform.GetComponent<Animator>().SetBool("grounded", true);
				if(kombi.transform.GetComponent<Animator>().GetBool("flapping") == true)
				{	
					CancelTime = true;
					flapIt(false);
				}
			}
		}
	}
	
	void innerSeconds()
	{	
		// Paused ticks keep the loop alive but do not count.
		if(pause == true)
		{ 	
			Invoke("innerSeconds", 1f);
			return;
		}
		
		if(CancelTime == true)
		{	
			CancelTime = false;
			timeIntern = 0;
			Invoke("innerSeconds", 1f);
			return;
		}
		
		timeIntern++;
		
		// At tick 4 the indicator starts blinking and the warning sound plays a second later. With
		// timeToRecover at 8, it blinks for about four seconds before recover.
		if(timeIntern == 4 && status != "normal" && changeStatus == true)
		{	
			Invoke("warningPower", 1f);
			blink();
		}
		
		if(timeIntern == timeToRecover && status != "normal" && changeStatus == true)
		{
			recover();
		}
		
		if(timeIntern > timeToRecover)
		{	
			timeIntern = 0;
		}
		
		Invoke("innerSeconds", 1f);
	}
	
	void warningPower()
	{	
		audio.clip = powerOff;
		audio.Play();
	}
	
	/// <summary>
	/// Toggles the indicator every 0.2 s and ends by hiding it once status is back to normal.
	/// </summary>
	void blink()
	{	
		if(statusGui.GetComponent<SpriteRenderer>().color == alpha2)
		{
			statusGui.GetComponent<SpriteRenderer>().color = alpha1;
		}
		else
		{
			statusGui.GetComponent<SpriteRenderer>().color = alpha2;
		}
		
		if(status == "normal")
		{	
			statusGui.GetComponent<SpriteRenderer>().color = alpha1;
		}
		else
		{
			Invoke("blink", 0.2f);
		}
		
	}
	
	/// <summary>
	/// Undoes flap (gravity back to 5.9) or suspension (collider center back down), then returns to
	/// normal; any other status only gets the status, indicator and changeStatus reset.
	/// </summary>
	void recover()
	{
		if(status == "flap")
		{
			kombi.transform.GetComponent<Animator>().SetBool("flapping", false);
			rigidbody2D.gravityScale = 5.9f;
		}
		else if (status == "suspension")
		{
			kombi.transform.GetComponent<Animator>().SetBool("suspension", false);
			transform.GetComponent<BoxCollider2D>().center = new Vector2(0.1f, -0.5f);
		}
		
		status = "normal";
		statusGui.GetComponent<SpriteRenderer>().color = alpha1;
		changeStatus = false;
	}
	
	/// <summary>
	/// Spawns the death effect, undoes any power-up as recover does, then sets gameOvered so
	/// physics and status handling stop. The van gets upward speed 5 plus jumpForce, with the child
	/// box collider and every circle collider on this object disabled.
	/// </summary>
	public void gameOver()
	{	
		itemGet("death", transform.position);
		if(status == "flap")
		{
			kombi.transform.GetComponent<Animator>().SetBool("flapping", false);
			rigidbody2D.gravityScale = 5.9f;
		}
		else if (status == "suspension")
		{
			kombi.transform.GetComponent<Animator>().SetBool("suspension", false);
			transform.GetComponent<BoxCollider2D>().center = new Vector2(0.1f, -0.5f);
		}
		
		status = "gameOvered";
		statusGui.GetComponent<SpriteRenderer>().color = alpha1;
		changeStatus = false;
		
		kombi.transform.GetComponent<Animator>().SetBool("gameOver", true);
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 5f);
		kombi.GetComponent<BoxCollider2D>().enabled = false;
		CircleCollider2D[] myCols = GetComponents<CircleCollider2D>();
		foreach(CircleCollider2D myCol in myCols)
		{
			myCol.enabled = false;
		}
		rigidbody2D.AddForce(jumpForce);
		
	}
	
	/// <summary>
	/// Clears grounded so no ground jump fires, pushes once from zero vertical speed and lowers
	/// gravity to 3.9 until recover sets 5.9; false simply recovers.
	/// </summary>
	void flapIt( bool innerStats)
	{
		if(innerStats == true)
		{
			kombi.transform.GetComponent<Animator>().SetBool("flapping", true);
			kombi.transform.GetComponent<Animator>().SetBool("grounded", false);
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
			rigidbody2D.AddForce(jumpForce);
			rigidbody2D.gravityScale = 3.9f;
		}
		else
		{
			recover();
		}
	}
	
	/// <summary>
	/// Drives only the child Animator and animTrack; status stays suspension in both branches.
	/// </summary>
	void suspendIt( bool innerStats)
	{
		if(innerStats == true)
		{
			kombi.transform.GetComponent<Animator>().SetBool("suspension", true);
			kombi.transform.GetComponent<Animator>().SetTrigger("doSuspension");
			animTrack = 1;
		}
		else
		{
			animTrack = 2;
			kombi.transform.GetComponent<Animator>().SetTrigger("doMove");
		}
	}
	
	/// <summary>
	/// true makes the body collider tall (2.2 by 3.6, raised center); false returns status,
	/// changeStatus and the collider to the normal 2.2 by 1.3.
	/// </summary>
	void strecthIt( bool innerStats)
	{
		if(innerStats == true)
		{
			kombi.transform.GetComponent<Animator>().SetBool("stretch", true);
			
			//MUDAR COLLIDER2D STRETCH: center(0.1, 0.5) size( 2.2, 3.6)
			
			transform.GetComponent<BoxCollider2D>().center = new Vector2(0.1f, 0.5f);
			transform.GetComponent<BoxCollider2D>().size = new Vector2(2.2f, 3.6f);
		}
		else
		{
			status = "normal";
			changeStatus = false;
			kombi.transform.GetComponent<Animator>().SetBool("stretch", false);
			transform.GetComponent<BoxCollider2D>().center = new Vector2(0.1f, -0.5f);
			transform.GetComponent<BoxCollider2D>().size = new Vector2(2.2f, 1.3f);
		}
	}
	
	/// <summary>
	/// true widens the collider to 3.55 and keeps its height; false restores 2.2 by 1.3 and the
	/// normal status.
	/// </summary>
	void sausageIt( bool innerStats)
	{
		if(innerStats == true)
		{
			kombi.transform.GetComponent<Animator>().SetBool("sausage", true);
			//MUDAR COLLIDER2D
			
			transform.GetComponent<BoxCollider2D>().size = new Vector2(3.55f, 1.3f);
		}
		else
		{
			status = "normal";
			changeStatus = false;
			kombi.transform.GetComponent<Animator>().SetBool("sausage", false);
			transform.GetComponent<BoxCollider2D>().size = new Vector2(2.2f, 1.3f);
		}
	}
	
	void cancelTrip()
	{	
		trip = false;
	}
	
	/// <summary>
	/// Sets trip for 10 seconds; another call drops the pending cancel and starts the 10 seconds
	/// again.
	/// </summary>
	public void tripAdvisor()
	{	
		trip = true;
		CancelInvoke("cancelTrip");
		Invoke("cancelTrip", 10f);
	}
	
	/// <summary>
	/// item and accel spawn their effect prefab, parented to the main camera, and play a sound.
	/// Item spawns 0.5 above position, accel at the van. Death spawns silently, shroom only plays a
	/// sound, and any other name does nothing.
	/// </summary>
	public void itemGet(string index, Vector3 position)
	{	GameObject theitem;
		if(index == "item" )
		{		
			theitem = Instantiate(itemSystem , new Vector3(position.x,position.y+ 0.5f, position.z), transform.rotation) as GameObject;
			audio.clip = itemSound; 
			theitem.transform.parent = Camera.main.transform;
			audio.Play();
		}
		else if(index == "accel" )
		{
			theitem = Instantiate(accelSystem , transform.position, transform.rotation) as GameObject;
			audio.clip = accelSound; 
			theitem.transform.parent = Camera.main.transform;
			audio.Play();
		}
		else if(index == "death" )
		{	
			theitem = Instantiate(deathSystem , transform.position, transform.rotation) as GameObject;
			theitem.transform.parent = Camera.main.transform;
		}
		else if(index == "shroom" )
		{	
			audio.clip = shroomSound; 
			audio.Play();
		}
	}
	
	/// <summary>
	/// Sets pause whatever pauseStatus is, so coming back to the app leaves the game paused until a
	/// tap.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
    {
        pause = true;
    }
}
