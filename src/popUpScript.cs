using UnityEngine;

public class popUpScript : MonoBehaviour {

	Vector2 jumpForce = new Vector2(700,700);
	bool alreadyMaxed;
	float highLimit = 2.2f;
	public float extraGravity;
	float velocityxPlayer;
	GameObject theAnimat;
	GameObject Player;
	int mode = 1;
	GameObject s1;
	GameObject s2;
	GameObject s3;
	GameObject s4;
	GameObject s5;
	
// Achievements
	string achievMush;
	public ParticleSystem pItem;
	public ParticleSystem pAccel;
	
	// Use this for initialization
	void Start () {
	//Achievements
	achievMush = "ACHIEVEMENT_ID_MUSHROOM";

		Player = GameObject.FindGameObjectWithTag("Player");
		// Spawn height picks the mode: below 0 it jumps (mode 1), above 5 it gets heavy gravity at
		// once (mode 2), otherwise it is a kinematic mushroom (mode 3).
		if (transform.localPosition.y < 0){
			rigidbody2D.AddForce(jumpForce);
		}else if (transform.localPosition.y > 5){
			mode = 2;
			theAnimat = transform.FindChild("hexagon").gameObject;
			theAnimat.transform.GetComponent<Animator>().SetTrigger("doItem2");
			alreadyMaxed = true;
			rigidbody2D.gravityScale = extraGravity;
		}else{ // Se for Cogumelo
			mode = 3; 
			theAnimat = transform.FindChild("hexagon").gameObject;
			// The integer max is exclusive, so this gives 0, 1 or 2, one per trigger.
			int randoTrig = Random.Range(0, 3);
			
			s1 = GameObject.FindGameObjectWithTag("s1");
			s2 = GameObject.FindGameObjectWithTag("s2");
			s3 = GameObject.FindGameObjectWithTag("s3");
			s4 = GameObject.FindGameObjectWithTag("s4");
			s5 = GameObject.FindGameObjectWithTag("s5");
			
				if(randoTrig == 0){
					theAnimat.transform.GetComponent<Animator>().SetTrigger("doItem4");
					}else if(randoTrig == 1){
					theAnimat.transform.GetComponent<Animator>().SetTrigger("doItem5");
					}else if(randoTrig == 2){
					theAnimat.transform.GetComponent<Animator>().SetTrigger("doItem6");
					}
			rigidbody2D.isKinematic = true;
			}

	
	}
	
	void Update () {
	
		// Mode 3 is kinematic and never moves, so it skips the drift, gravity and fall-out checks.
		if (mode == 3){
			return;
		}
		// Handle Extra Gravity x
		float forwardVelocityGain = (Player.GetComponent<PlayerScript>().forwardSpeed - 15) * 0.05f; // 15 is just under the beggining speed, 20 is just above (actually 22)
		if (mode == 1){ // It is lesser accelerated for the flap powerup, because it covers too much ground
			forwardVelocityGain = forwardVelocityGain * (-1.0f);
		}
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x + (0.15f + forwardVelocityGain), rigidbody2D.velocity.y);
		
		// Handle Extra Gravity Y
		// increases gravity
		if (transform.position.y < highLimit && alreadyMaxed == false){
			// nothing here, if it already reached the highLimit, it will run the else.
			// It is easier understand it like this.
		}else{
		
			alreadyMaxed = true;
			rigidbody2D.gravityScale = extraGravity;
		}
		
		if (transform.position.y < -50f){
			Destroy(gameObject);
		}
	}
	
	 void OnTriggerEnter2D(Collider2D collider) {   // If the it falls in the collider, he/she is the ONE
        if (collider.tag =="Player" || collider.tag == "playerBody" ){ 
		    if  (mode == 1){
			 	if (Player.GetComponent<PlayerScript>().status == "normal"){
					// The max is exclusive, so this is 1 or 2. The status only changes while it is
					// "normal", so an active power-up is kept.
					int resultItem = Random.Range(1,3);
					if (resultItem == 1){
						Player.GetComponent<PlayerScript>().status = "suspension";
					}else if(resultItem == 2){
						
						Player.GetComponent<PlayerScript>().status = "flap";
					}
				}
				Player.GetComponent<PlayerScript>().itemGet("item", transform.position);
			}else if (mode == 2){
			// Set forwardSpeed + 1
			
			Player.GetComponent<PlayerScript>().forwardSpeed +=1;
			Player.GetComponent<PlayerScript>().itemGet("accel", transform.position);
				}else if(mode == 3){
					// Achievements
					
					Player.GetComponent<PlayerScript>().itemGet("shroom", transform.position);
					// Reporting 100 unlocks the achievement. The callback only logs the result.
					Social.ReportProgress(achievMush, 100.0,
                		(bool success) => {
					    Debug.Log(success ? "Reported achiev successfully" : "Failed to report achiev");
						});
					
					
					Player.GetComponent<PlayerScript>().tripAdvisor();
					
					 // s1 to s5 are looked up only for mode 3, so those tagged objects must exist
					 // when it spawns.
					 s1.GetComponent<Animator>().SetTrigger("doItem7");
					 s2.GetComponent<Animator>().SetTrigger("doItem7");
					 s3.GetComponent<Animator>().SetTrigger("doItem7");
					 s4.GetComponent<Animator>().SetTrigger("doItem7");
					 s5.GetComponent<Animator>().SetTrigger("doItem7");
					
				}
				
			Destroy(gameObject);

		  }
    }
	
	void killMe(){
		Destroy(gameObject);
		}
		
}
