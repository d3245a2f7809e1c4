/*
 * Picks a random background animation trigger at start, limited to trees and forest when the
 * sprite starts inside the camera view.
 */
using UnityEngine;

public class startBackScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	// Integer Random.Range excludes its maximum: 1 to 6 here, 5 to 7 when visible, so every value
	// matches a case.
	int randTrig = Random.Range(1,7);
	string TrigTheName = string.Empty;
	
	if (GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), gameObject.GetComponentInChildren < SpriteRenderer > ().bounds)){
		randTrig = Random.Range(5,8);
	}
	
	switch(randTrig){
		case 1 : TrigTheName = "doCloud1";
		break;
		case 2 : TrigTheName = "doCloud1B";
		break;
		case 3 : TrigTheName = "doCloud1C";
		break;
		case 4 : TrigTheName = "doCloud2";
		break;
		case 5 : TrigTheName = "doTree2";
		break;
		case 6 : TrigTheName = "doTree1";
		break;
		case 7 : TrigTheName = "doForest2";
		break;
		}
		
	GetComponent<Animator>().SetTrigger(TrigTheName);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
