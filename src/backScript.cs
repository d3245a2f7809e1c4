using UnityEngine;

/// <summary>
/// Fires the "dudeLiberate" animation once, the first time the collider enters the camera view.
/// </summary>
public class backScript : MonoBehaviour
{
	public bool dude;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(dude == true)
		{	
			if(GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), GetComponent<BoxCollider2D>().bounds))
			{	
				dude = false;
				GetComponentInChildren<Animator>().SetTrigger("dudeLiberate");
			}
		}
	}
}
