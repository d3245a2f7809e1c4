using UnityEngine;

/// <summary>
/// Destroys the effect object once its particle system stops.
/// </summary>
public class followPlayerScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{	
		// Draws above lower sorting orders in its layer.
		particleSystem.renderer.sortingOrder = 4; 
	}

	// Update is called once per frame
	void Update ()
	{
		if(transform.GetComponent<ParticleSystem>().isPlaying == false)
		{
			Destroy(gameObject);
		}
	}

	void FixedUpdate()
	{ 
	}
}
