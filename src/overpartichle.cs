using UnityEngine;

public class overpartichle : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Sorting order 6 in the "Player" layer.
		particleSystem.renderer.sortingLayerName = "Player";
		particleSystem.renderer.sortingOrder = 6;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
