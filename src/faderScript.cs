using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this component does nothing.
/// </summary>
public class faderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void Update () {
	}

}
