/*
 * Handles a bullet: on start it takes one ammo from the shooter's Player_Status, and on any
 * collision it spawns two debris cubes lasting 1.5 seconds and destroys itself.
 */
using UnityEngine;

public class ScrAmm : MonoBehaviour {
	public float atk;
	public GameObject Player_ref;


	void Start()
	{
		// Player_Gun sets Player_ref right after Instantiate, before Start runs, so the shooter is
		// known here.
		if (Player_ref != null && Player_ref.GetComponent<Player_Status> ()!=null) {
			Player_ref.GetComponent<Player_Status> ().player_amm -= 1;
		}
	}
	void OnCollisionEnter(Collision collision)
	{
			for (int i = 0; i < 2; i++) {
				GameObject cube = Instantiate (Resources.Load ("Cube"), transform.position, Random.rotation) as GameObject;
				Destroy (cube,1.5f);
			}
			Destroy (gameObject);
	}
}
