using UnityEngine;

public class pinCollidScript : MonoBehaviour {

	public int initForce;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Every contact with the Player pushes it right by initForce.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collider)
	{
		if(collider.gameObject.tag == "Player")
		{
			collider.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * initForce);
		}
	}
	
	void snowFlakeKombi(GameObject meObj)
	{
	}
}
