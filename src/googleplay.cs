using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class googleplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.DebugLogEnabled = true;
    		PlayGamesPlatform.Activate();
        	// The callback logs the same message whether sign-in succeeds or fails.
        	Social.localUser.Authenticate((bool success) => {
            
        	Debug.Log("android logged");
    		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
