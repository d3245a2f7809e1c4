using UnityEngine;

/// <summary>
/// No behavior yet.
/// </summary>
public class enemyAnimation : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
