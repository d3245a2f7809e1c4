using UnityEngine;

/// <summary>
/// Also runs in the editor, so the collider follows the camera while editing.
/// </summary>
[ExecuteInEditMode]
public class moreGamesScript : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{	
		Vector3 topLeft;
		topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelHeight, 0));
		
		GetComponent<BoxCollider2D>().center = new Vector2(topLeft.x, topLeft.y);
	}
	
	// Update is called once per frame
	void Update () {
	 
	}
}
