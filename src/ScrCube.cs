using UnityEngine;

public class ScrCube : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Turns to face the main camera every frame.
		transform.LookAt (Camera.main.transform.position);
	}
}
