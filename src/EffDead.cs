using UnityEngine;

public class EffDead : MonoBehaviour {

	// Use this for initialization
	void Start () {
		for (int i = 0; i < 10; i++) {
			GameObject obj3 = Instantiate (Resources.Load ("Cube"), transform.position, Random.rotation) as GameObject;
			Destroy (obj3,2);
		}
		Destroy (gameObject);
	}
}
