using UnityEngine;

/// <summary>
/// This also runs in edit mode, but both callbacks are empty.
/// </summary>
[ExecuteInEditMode]
public class negativeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
