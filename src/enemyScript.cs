/*
 * Drives an enemy van. Start picks a variant from the player's current status and applies a mode
 * setter or a reversed run. Each setter sets status and resizes the enemyBody and enemyRoad
 * colliders, and normalizeIt restores their defaults. Update freezes and restores the body around
 * the player's pause. FixedUpdate plays the motor sound while on camera and stretches or
 * unstretches the enemy to match the player's flap state.
 */
using UnityEngine;

public class enemyScript : MonoBehaviour
{

	public float forwardSpeed;
	/// <summary>
	/// Current mode: normal, suspension, stretch, sausage or flap; FixedUpdate reads it for sound
	/// and stretching.
	/// </summary>
	public string status = "normal";
	private GameObject eMoves;
	/// <summary>
	/// Found by tag in Start and read every step for pause and status.
	/// </summary>
	private GameObject Player;
	public int maybe;
	/// <summary>
	/// Both colliders are resized per mode; normalizeIt sets their default sizes and centers.
	/// </summary>
	public BoxCollider2D enemyBody;
	public BoxCollider2D enemyRoad;
	private Vector2 velocityPaused;
	private bool velocityIsSaved;
	private bool kinematicPaused;
	// Use this for initialization
	
	public AudioClip motorSegundo;
	
	void Start ()
	{	
		Player = GameObject.FindGameObjectWithTag("Player");
		eMoves = transform.FindChild("moving").gameObject;
		
		maybe = Random.Range(0, 6);
		
		// Integer Random.Range excludes its max. During flap only 4 or 5 come out; during
		// suspension 0 to 3. Otherwise it gives 0 to 4, with 3 turned into 1, so a reversed runner
		// comes up two times in five and suspension never.
		if(Player.GetComponent<PlayerScript>().status == "flap")
		{
			maybe = Random.Range(4, 6);
		}
		else if (Player.GetComponent<PlayerScript>().status == "suspension")
		{
			maybe = Random.Range(0, 4);
		}
		else
		{	
			maybe = Random.Range(0, 5);
			
			if(maybe == 3)
			{
				maybe = 1;
			}
		}
		
		
		// 0 leaves the enemy unchanged; 1 reverses and speeds it up, e.g. forwardSpeed 2 becomes
		// -3; every non-zero case mirrors it.
		if(maybe == 1)
		{		forwardSpeed = -1.5f * forwardSpeed;
				invertX();
		}
		else if(maybe == 2)
		{
			sausageIt(true);
			
			invertX();
		}
		else if (maybe == 3)
		{
			suspendIt(true);
			
			invertX();
		}
		else if(maybe == 4)
		{
			flapIt(true);
			invertX();
		}
		else if( maybe == 5)
		{
			strecthIt(true);
			invertX();
		}
	}
	
	void invertX()
	{
		// Flips the x scale and also the child collider's x center, so the collider follows the
		// mirrored sprite.
		transform.localScale = new Vector3(-1f * transform.localScale.x, transform.localScale.y, transform.localScale.z);
		eMoves.transform.GetComponent<BoxCollider2D>().center = new Vector2(-1f*eMoves.transform.GetComponent<BoxCollider2D>().center.x, eMoves.transform.GetComponent<BoxCollider2D>().center.y);
	}

	// Update is called once per frame
	void Update ()
	{
		// Follows the player's pause: the first paused frame saves motion and freezes the body,
		// and resume restores velocity and the kinematic flag exactly as saved.
		if(Player.transform.GetComponent<PlayerScript>().pause == true)
		{
			if(velocityIsSaved == false)
			{
				//salvando
				
				velocityPaused = rigidbody2D.velocity;
				
				rigidbody2D.velocity = new Vector2(0,0);
				kinematicPaused = rigidbody2D.isKinematic;
				rigidbody2D.isKinematic = true;
				velocityIsSaved = true;
			}
			
			return;
		}
		else
		{	
			if(velocityIsSaved == true)
			{
				rigidbody2D.velocity = velocityPaused;
				rigidbody2D.isKinematic = kinematicPaused;
				velocityIsSaved = false;
			}
		}
	}
	
	void FixedUpdate()
	{ 
		
		if(Player.transform.GetComponent<PlayerScript>().pause == true)
		{
			return;
		}
		
		//Se enxergar:
		if(GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), GetComponentInChildren<BoxCollider2D>().bounds))
		{
			// On camera with a silent source, the motor sound restarts, except for flap enemies;
			// suspension enemies switch to motorSegundo first.
			if(audio.isPlaying == true)
			{
			}
			else
			{
				if(status != "flap")
				{
					if(status == "suspension")
					{
						audio.clip = motorSegundo;
					}
					
					audio.Play();
				}
			}
			
			// A stretched enemy on camera goes back to normal once the player is normal.
			if(Player.GetComponent<PlayerScript>().status == "normal")
			{
				if(status == "stretch")
				{
					strecthIt(false);
				}
			}
		}
		else
		{
			// Off camera, a normal enemy stretches while the player flaps, and a stretched one
			// unstretches once the player is normal.
			if(Player.GetComponent<PlayerScript>().status == "flap" && status == "normal")
			{
				strecthIt(true);
			}
			
			if(Player.GetComponent<PlayerScript>().status == "normal" && status == "stretch")
			{
				strecthIt(false);
			}
		}
		
		
	}
	
	/// <summary>
	/// Reschedules itself every 0.18 s, or every 0.7 s above y 5, and each time, unless paused, sets
	/// upward speed to 8 to 12.
	/// </summary>
	void autoFlap()
	{
		if(transform.position.y > 5)
		{
			Invoke("autoFlap", 0.7f);
		}
		else
		{
			Invoke("autoFlap", 0.18f);
		}
		if(Player.transform.GetComponent<PlayerScript>().pause == true)
		{
			return;
		}
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
		int extraLift = Random.Range(0, 5);
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y + (8 + extraLift));
	}
	
	void suspendIt( bool innerStats)
	{
		if(innerStats == true)
		{	
			status = "suspension";
			eMoves.transform.GetComponent<Animator>().SetBool("suspension", true);
			eMoves.transform.GetComponent<Animator>().SetTrigger("doSuspension");
			// Raises the road collider to y 4.25; normalizeIt puts it back at -0.08.
			enemyRoad.center = new Vector2(enemyRoad.center.x, 4.25f);
		}
		else
		{
			eMoves.transform.GetComponent<Animator>().SetTrigger("doMove");
			normalizeIt();
		}
	}
	
	void strecthIt( bool innerStats)
	{
		if(innerStats == true)
		{	
			status = "stretch";
			eMoves.transform.GetComponent<Animator>().SetTrigger("doStretch");
			eMoves.transform.GetComponent<Animator>().SetBool("stretch", true);
			enemyBody.size = new Vector2(2.2f, 3.6f);
			enemyBody.center = new Vector2(-0.1f, 2.9f);
			
			enemyRoad.center = new Vector2(enemyRoad.center.x, 1.91f);
		}
		else
		{
			eMoves.transform.GetComponent<Animator>().SetBool("stretch", false);
			normalizeIt();
		}
	}
	
	/// <summary>
	/// Shared exit for every mode: sets status to normal and both colliders to their default size
	/// and center, whatever they were changed to.
	/// </summary>
	void normalizeIt()
	{
		status = "normal";
		enemyBody.size = new Vector2(2.2f, 1f);
		enemyBody.center = new Vector2(0f, 2f);
		
		enemyRoad.size = new Vector2(1.88f, 0.5f);
		enemyRoad.center = new Vector2(0.1f, -0.08f);
	}
	
	void sausageIt( bool innerStats)
	{
		if(innerStats == true)
		{
			//MUDAR COLLIDER
			status = "sausage";
			eMoves.transform.GetComponent<Animator>().SetBool("sausage", true);
			// Widens the body collider to 3 and the road collider to 3.2, keeping their heights.
			enemyBody.size = new Vector2(3f, enemyBody.size.y);
			enemyRoad.size = new Vector2(3.2f, enemyRoad.size.y);
		}
		else
		{	//MUDAR COLLIDER
			eMoves.transform.GetComponent<Animator>().SetBool("sausage", false);
			normalizeIt();
		}
	}
	
	/// <summary>
	/// Turns on physics with gravity 3.9 and starts the autoFlap loop 0.2 s later; there is no
	/// false branch, and autoFlap reschedules itself forever.
	/// </summary>
	void flapIt( bool innerStats)
	{
		if(innerStats == true)
		{
			status = "flap";
			eMoves.transform.GetComponent<Animator>().SetBool("flapping", true);
			eMoves.transform.GetComponent<Animator>().SetBool("grounded", false);
			eMoves.transform.GetComponent<Animator>().SetTrigger("doFlap");
			Invoke("autoFlap", 0.2f);
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);
			rigidbody2D.gravityScale = 3.9f;
			rigidbody2D.isKinematic = false;
		}
	}
	
	void OnCollisionEnter2D(Collision2D collider)
	{
		if(collider.gameObject.tag == "playerBody")
		{	
			
		}
	}
}
