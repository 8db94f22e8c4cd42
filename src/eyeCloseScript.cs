/*
 * Blinks the object: ten seconds after start, then every twenty seconds, it turns black for 0.1
 * seconds before returning to white.
 */
using UnityEngine;

public class eyeCloseScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("closeEye", 10f, 20f);
	}
	
	void closeEye () {
		gameObject.GetComponent<Renderer>().material.color = new Color (0f, 0f, 0f);
		Invoke ("openEye", 0.1f);
	}

	void openEye (){
		gameObject.GetComponent<Renderer>().material.color = new Color (1f, 1f, 1f);
	}
}
