/*
 * Shows the result screen: on start it reads the saved actual and high scores to pick the text,
 * then each frame handles Escape and new touches, routing a touched collider by name to a store
 * page, the leaderboard, or a delayed restart.
 */
using UnityEngine;

public class scoreScript : MonoBehaviour {
	public BoxCollider2D moreGames;
	public Animator restartTransiction;
	public GUIText highText;
	// Use this for initialization
	void Start () {
	Resources.UnloadUnusedAssets();
	System.GC.Collect();
	    // Equal values mean this run set the best, so only one line is shown; e.g. actual 120 and
	    // high 150 gives "Actual Run: 120M" and "Best Run: 150M".
	    if (PlayerPrefs.GetInt("actual") == PlayerPrefs.GetInt("high")){
			highText.enabled = false;
		gameObject.GetComponent<GUIText>().text = "NEW Best: " + PlayerPrefs.GetInt("high") + "M";
		
		}else{
		 gameObject.GetComponent<GUIText>().text = "Actual Run: " + PlayerPrefs.GetInt("actual") + "M";
		 highText.text = "Best Run: " + PlayerPrefs.GetInt("high") + "M";}
	}
	
	void oneMoreTime(){
		}
	
	// Update is called once per frame
	void Update () {
	
	if (Input.GetKey(KeyCode.Escape)){
			Application.Quit();
			}
		
		for (int i=0;i<Input.touchCount;i++) {
		      
			if(Input.GetTouch(i).phase == TouchPhase.Began){ // which just started touching this frame
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
			
				if (hit){
					if(hit.collider.name == "plus"){
						Application.OpenURL("https://play.google.com/store/apps/developer?id=example-studio");}
						else if(hit.collider.name == "Actual"){
						audio.Play();
								Social.ShowLeaderboardUI();
								
						}else{
						    audio.Play();
							restartTransiction.SetTrigger("restart");
							Invoke("getOut", 0.6f);}// But waits for 0.6f to restart
				
			}
			}
		
		}
	}
	
	void getOut(){ // And here to restart.
		Application.LoadLevel("mainRun");}
	}
