using UnityEngine;

public class gfTOPRIGHT : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Vector3 topRight;
		topRight = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
		// Pinned 0.7 left of and 1.9 below the screen's top-right corner.
		transform.position = new Vector3(topRight.x - 0.7f, topRight.y - 1.9f, 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
