using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class cleanScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	Resources.UnloadUnusedAssets();
	System.GC.Collect();
		// Unused assets are freed first, then mainRun loads on top of this scene.
		Application.LoadLevelAdditive("mainRun");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
