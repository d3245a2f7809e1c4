using UnityEngine;

public class shroomEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// This is an exact float compare: only a scale of exactly 0.5 plays doItem1.
	if(transform.localScale.x == 0.5f){
		GetComponent<Animator>().SetTrigger("doItem1");
	}else{
		GetComponent<Animator>().SetTrigger("doDead");
	}
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void FixedUpdate(){
	}
}
