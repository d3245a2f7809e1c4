using UnityEngine;

public class particleScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{	
		particleSystem.renderer.sortingLayerName = "Player";
		particleSystem.renderer.sortingOrder = 8;
		// The effect always lives 1.3 seconds, however long the particles last.
		Invoke("killMe", 1.3f);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void killMe()
	{
		Destroy(gameObject);
	}
}
