/*
 * Runs the title screen: it reports an achievement on start, then a touch on the "+" collider
 * toggles the credits roll, while a touch on any other collider starts the game through a chain of
 * delayed calls. startitnow frees the player body at low gravity and starts the animations,
 * startthisgamealready raises gravity and flags the player as started, and killThis removes the
 * title objects about 4.2 seconds after the touch.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class startScript : MonoBehaviour {
	public GameObject playerReferendo;
	bool comeco;
	public BoxCollider2D creditsCollid;
	public Animator creditsRoll;
	public Animator pinAnimate;
	public GUIText plus;
	
	public Animator s1;
	public Animator s2;
	public Animator s3;
	public Animator s4;
	public Animator s5;
	public GameObject kombi;
	
	// Achievements
	
	string achievThanks;
	
	float offsetX;
	void Start () {
	achievThanks = "ACHIEVEMENT_ID_THANKS";
	
	Social.ReportProgress(achievThanks, 
		100.0, (bool success) => {
		Debug.Log(success ? "Reported thanks successfully" : "Failed to report achiev");
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	// Once a start is under way, touches are ignored so the Invoke chain runs only once.
	if (comeco == true){
		return;}
		for (int i=0;i<Input.touchCount;i++) {
		      
			if(Input.GetTouch(i).phase == TouchPhase.Began){ // which just started touching this frame
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
			
				if (hit){
					if(hit.collider.name == "+"){
						// The Animator's "in" bool doubles as the credits-open state, and the
						// label shows the opposite action.
						if (creditsRoll.GetBool("in") != true){
						    plus.text = "-";
							creditsRoll.SetBool("in", true);
							creditsRoll.SetTrigger("who");
							}else{
							plus.text = "+";
							creditsRoll.SetBool("in", false);
							}
						}else{
							creditsCollid.enabled = false;
							comeco = true;
							// Closes the credits if open so they do not stay shown when play
							// begins.
							if (creditsRoll.GetBool("in") == true){
								plus.text = "+";
								creditsRoll.SetBool("in", false);
							}
							
							pinAnimate.SetTrigger("gameStart");
							
							Invoke("startitnow", 0.4f);
							}
						
						}
			
			}
		}
	}
	
		void startitnow(){
			playerReferendo.GetComponentInChildren < Rigidbody2D >().isKinematic = false;
			// Changing the gravityScale

			
			playerReferendo.GetComponentInChildren < Rigidbody2D >().gravityScale = 3.0f;
			// Start anim of Kombi
			kombi.transform.GetComponent<Animator>().SetTrigger("bumpIt");
			audio.Play();
			creditsRoll.SetBool("gameStart", true);
			
			// Waiting!
		Invoke("startthisgamealready", 0.6f);
		
		}
	
		void startthisgamealready(){
			
	playerReferendo.GetComponentInChildren < Rigidbody2D >().gravityScale = 5.9f;
			
			playerReferendo.GetComponent<PlayerScript>().gameStarted = true;
			Invoke("killThis", 3.2f);
			}
			
		void killThis(){
		Destroy(GameObject.FindGameObjectWithTag("titlegui"));
		Destroy(gameObject);}
		
		}
