/*
 * Trigger and physics hooks that are all empty, so the ground object does nothing.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate () {
	
	}
	
	
	void OnTriggerEnter2D(Collider2D collider){
		
		if(collider.name == "BGLooper"){
			
		}
	}
	
	void OnTriggerExit2D(Collider2D collider){
		
	}
}
