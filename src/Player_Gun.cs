/*
 * Fires projectiles while the parent animator's a_Shoot flag is set. delay_time holds the earliest
 * time of the next shot, and each shot pushes it reload_time ahead. Each Amm projectile spawns at
 * a random muzzle point and carries the shooter and Atk for Player_Status damage. ScrAmm takes the
 * ammo cost when the projectile starts.
 */
using UnityEngine;

public class Player_Gun : MonoBehaviour {


	public float Atk;
	public GameObject player_ref;
	public GameObject[] make_gun;
	private Animator anim;
	// Reload
	public float reload_time = 1.0f;
	public float delay_time = 1.0f;
	public int AmmMax = 20;
	// Use this for initialization
	void Start () {
		player_ref = GetComponentInParent<Player_Status> ().gameObject;
		anim = GetComponentInParent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (anim.GetBool ("a_Shoot")) {
			// Shoot
			if (Time.time > delay_time) {
				// Only the local human player hears the gun sound.
				if (player_ref.GetComponent<PhotonView> ().isMine&&!player_ref.GetComponent<Player_Status> ().AI) {
					//Effect Sound
					Destroy (Instantiate (Resources.Load ("Sound_Gun"), transform.position, Quaternion.identity), 3);
				}
					// Example: with reload_time 0.2, a shot at 10.0 s allows the next at 10.2 s.
					// Because delay_time starts at 1.0, no shot fires in the first second of play.
					delay_time = reload_time + Time.time;
					GameObject projectile = Instantiate (Resources.Load ("Amm"), make_gun[Random.RandomRange(0,make_gun.Length)].transform.position, player_ref.transform.rotation) as GameObject;
					// Set
					projectile.GetComponent<ScrAmm> ().Player_ref = player_ref;
					projectile.GetComponent<ScrAmm> ().atk = Atk;
					// Spread
					projectile.transform.Rotate (0,Random.Range(-7,7),0);
					projectile.GetComponent<Rigidbody> ().AddForce (projectile.transform.forward * 8000);
					// end
					Destroy (projectile, 3f);
				
			}
		} else {
			return;
		}

	}
}
