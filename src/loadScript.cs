/*
 * Shows a splash for three seconds, hides the loading text, then fades this sprite by 0.1 alpha
 * every 0.1 s (about ten steps from full) and loads mainRun once alpha reaches zero.
 */
using UnityEngine;

public class loadScript : MonoBehaviour
{

	public GUIText loadingText;
	// Use this for initialization
	void Start ()
	{
		Invoke("startThisUp", 3f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	void startThisUp()
	{	Debug.Log("called");
		loadingText.enabled = false;
		fader();
	}
	
	void fader()
	{	
		if(GetComponent<SpriteRenderer>().color.a > 0)
		{
			Color newc = GetComponent<SpriteRenderer>().color;
			newc.a -= 0.1f;
			GetComponent<SpriteRenderer>().color = newc;
			Invoke("fader", 0.1f);
		}
		else
		{
			Color newc = GetComponent<SpriteRenderer>().color;
			newc.a = 0;
			GetComponent<SpriteRenderer>().color = newc;
			Application.LoadLevel("mainRun");
		}
	}
}
