/*
 * Scatters ten Cube debris pieces at this position with random rotations, each removed after 2
 * seconds, then destroys itself on its first frame.
 */
using UnityEngine;

public class EffDead : MonoBehaviour {

	// Use this for initialization
	void Start () {
		for (int i = 0; i < 10; i++) {
			GameObject cube = Instantiate (Resources.Load ("Cube"), transform.position, Random.rotation) as GameObject;
			Destroy (cube,2);
		}
		Destroy (gameObject);
	}
}
