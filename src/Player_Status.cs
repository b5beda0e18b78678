/*
 * Holds per-character state for players and bots: health, score, ammo, team and loadout. Start
 * unpacks the instantiation data built by ControlMapTeam.CreAI (team, name, gun, hat), sets
 * material and team color, adds health per hat index, and attaches gun and hat models. A local
 * human player is registered with the game UI and camera. Amm collisions from other teams reduce
 * health. The owner serializes health and score to others. UseGun swaps weapons on every client,
 * and RegenHP restores health each second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Status : Photon.MonoBehaviour {
	public string player_name;
	public int player_score;
    public float player_hp;
    public float player_hpmax;
    public float player_speed;
	public int player_amm;
	public int player_reload;
	public GameObject canvas_uiname;
	public Slider sliderHp;
	public Text txt_name;
    public Color color_team = Color.white;

	// Use this for initialization
	void Start () {
		//Init Player

		txt_name = canvas_uiname.GetComponentInChildren<Text> ();
		sliderHp = canvas_uiname.GetComponentInChildren<Slider> ();

		object[] tmpObj = photonView.instantiationData;

		if(tmpObj!=null){
			
			// 0 means red with mat[0], and any other value means blue with mat[1]. Without data
			// the color stays white, which the damage check treats as hittable by anyone.
			if ((int)tmpObj[0] == 0) {
				GetComponentInChildren<SkinnedMeshRenderer> ().sharedMaterial = mat [0];
				color_team = Color.red;
            } else {
				GetComponentInChildren<SkinnedMeshRenderer> ().sharedMaterial = mat [1];
				color_team = Color.blue;
            }
		}
        player_name = tmpObj[1].ToString();
		txt_name.text = player_name;


		GunBegin = (int)tmpObj [2];
		HatUse = (int)tmpObj [3];
		// Example: hat index 3 adds 30 max health.
		player_hpmax += 10*(int)tmpObj [3];
		player_hp = player_hpmax;

		GunUse = GunBegin;
		//Set Gun + Hat
		GameObject gunObj = Instantiate(Scr_GameData.In.itemGun_ALL[GunBegin].obj);
		gunObj.transform.SetParent (Gun.transform, false);

		player_amm = gunObj.GetComponent<Player_Gun> ().AmmMax;

		GameObject hatObj = Instantiate(Scr_GameData.In.itemHat_ALL[HatUse].obj);
		hatObj.transform.SetParent (Hat.transform, false);

		//Name
		txt_name.color = color_team;

		// If I
		if (photonView.isMine&&!AI) {
			// ControlMapTeam reads this player to pay gold at the end of the round.
			UI_GameTeam.In.player = this.gameObject;
			FreeLookCam.In.SetTarget (transform);
		}
		Invoke ("RegenHP", 1);
	}



	[PunRPC]
	public void UseGun(int gunIndex, PhotonMessageInfo info)
	{
		// Ignores gun indexes outside itemGun_ALL.
		if (gunIndex < 0 || gunIndex >= Scr_GameData.In.itemGun_ALL.Count) {
			return;
		}
		
		if ( Gun.transform.GetChildCount ()>0  ) {
			// Removes the current gun model, which is the first child of Gun.
			Destroy (Gun.transform.GetChild(0).gameObject);
		}

		// Gun use
		GunUse = gunIndex;

		GameObject obj = Instantiate(Scr_GameData.In.itemGun_ALL[GunUse].obj);
		obj.transform.SetParent (Gun.transform, false);

		player_amm = obj.GetComponent<Player_Gun>().AmmMax;

    }


	private void RegenHP(){
		if(photonView.isMine){
			// Restores 5 health per second up to the max. Only the owner regenerates, and others
			// receive health through serialization.
			player_hp += 5;
			if (player_hp > player_hpmax) {
				player_hp = player_hpmax;
			}
		}
		Invoke ("RegenHP", 1);
	}



   
	void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "Amm")
		{
			// Avoid Kill SelfKill
			if(collision.transform.GetComponent<ScrAmm> ().Player_ref !=null)
            {
                ScrAmm amm = collision.transform.GetComponent<ScrAmm>();
				if(amm.Player_ref !=gameObject){
					//base here
					if(amm.Player_ref.GetComponent<Player_Status> ().color_team != color_team || color_team == Color.white){
						player_kill = amm.Player_ref;
						player_hp -= amm.atk;
						if (photonView.isMine && !AI) {
							Debug.Log ("ATK#$%#$%");
						}
					}
				}

			// Blood appears on every bullet hit that has a shooter, even when no damage applied.
			for (int i = 0; i < 2; i++) {
				GameObject blood = Instantiate (Resources.Load ("CubeBlood"), transform.position, Random.rotation) as GameObject;
				Destroy (blood,2);
			}
			}

	
		}
	}
	public GameObject player_kill;
	public bool AI;

	public GameObject Gun;
	public GameObject Hat;

	public int GunBegin;
	public int GunUse;
	public int HatUse;

    public Material[] mat;
	[PunRPC]
    public void addkill(){
		
		player_score+=1;
    }

	// send score
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Read order must match write order: health, then score.
		if (stream.isWriting) {
			stream.SendNext (player_hp);
			stream.SendNext (player_score);
		} else {
			player_hp = (float)stream.ReceiveNext();
			player_score = (int)stream.ReceiveNext();
		}
	}



	void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "ItemDrop") {
			// Only this player's owner or the master client acts on a pickup.
			if (!photonView.isMine &&!PhotonNetwork.isMasterClient) {
			} else {
				// RPC Content
				photonView.RPC ("UseGun", PhotonTargets.AllViaServer,other.GetComponent<ItemDrop> ().itemNum);

				// Destroy
				other.GetComponent<PhotonView> ().RPC ("Del", PhotonTargets.AllViaServer);
			}
		}
	}


	void LateUpdate()
	{
		txt_name.color = color_team;

		// Health fraction for the name-tag bar; player_hpmax must be nonzero.
		sliderHp.value = player_hp / player_hpmax;
        // Keeps the name tag turned toward the camera.
        canvas_uiname.transform.LookAt(Camera.main.transform);
    }
}
