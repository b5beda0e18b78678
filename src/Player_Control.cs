/*
 * Drives the locally owned player: camera-relative movement, aiming, firing, reloading and
 * respawning. Start disables the component on copies this client does not own and picks PC or
 * mobile input by platform. Each Update moves the player through the CharacterController and sets
 * the animator's a_Move and a_Shoot flags. Player_Gun fires while a_Shoot is set. Update also
 * starts a reload when ammo hits zero and clamps the position to the map. FixedUpdate watches
 * Player_Status health; on death it sends the team ticket RPC to ControlMapTeam and kill credit to
 * the last attacker, then respawns the player.
 */
using UnityEngine;

public class Player_Control : Photon.MonoBehaviour {
	private Transform m_Cam;                  // A reference to the main camera in the scenes transform
	private Vector3 m_CamForward;             // The current forward direction of the camera
	private CharacterController controller;
	public LayerMask layer_floor;
	public Animator anim;
	bool dead;
	Player_Status player_status;

	public float gravity = 5.0f;
	public Vector3 m_player = Vector3.zero;
	public int Amm_Gun=1;

	public bool Control_PC;
	void Start()
	{
		Amm_Gun = 1;
		m_Cam = Camera.main.transform;
		controller = GetComponent<CharacterController> ();
		anim = GetComponentInChildren<Animator> ();
		// init controller
		if (!photonView.isMine ) {
			// A disabled component skips Update and FixedUpdate, so remote copies never read local
			// input.
			enabled = false;
		} else {
			//Mobile
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				Control_PC = false;
			}else {
				// On desktop this hides the on-screen joystick UI; an object with that tag must
				// exist.
				GameObject.FindGameObjectWithTag ("UIControlPlayer").SetActive (false);
			Control_PC = true;
			}
		}

		player_status = GetComponent<Player_Status> ();
	}
	void Update()
	{
		if (Control_PC) {
			Con_PC ();
		} else {
			Con_Mobile ();
		}
		// Keeps x within plus or minus MapSize.x, z within plus or minus MapSize.y, and height
		// between 0 and 200.
		this.transform.position = new Vector3(Mathf.Clamp(transform.position.x,-ConnectGame.In.MapSize.x,ConnectGame.In.MapSize.x),Mathf.Clamp(transform.position.y,0,200),Mathf.Clamp(transform.position.z,-ConnectGame.In.MapSize.y,ConnectGame.In.MapSize.y));	



	}

	public void Con_Mobile(){
		// Flattening and renormalizing keeps ground speed the same however far the camera tilts.
		m_CamForward = Vector3.Scale (m_Cam.forward, new Vector3 (1, 0, 1)).normalized;
		Vector3 pos = Vector3.zero;
		// Get Location


		float h= UltimateJoystick.GetHorizontalAxis ("Move");
		float v= UltimateJoystick.GetVerticalAxis("Move");
		// Full stick deflection moves the player at 15 units per second.
		pos += (v * m_CamForward + h * m_Cam.right) * 15.0f;
		if (UltimateJoystick.GetJoystickState ("Move")) {
			anim.SetBool ("a_Move", true);
		} else {
			anim.SetBool ("a_Move", false);
		}


		// Horizontal velocity is replaced every frame, while vertical velocity carries over so
		// gravity accumulates while airborne.
		m_player = new Vector3(pos.x,m_player.y,pos.z);
		if (!controller.isGrounded) {
			m_player.y -= gravity * Time.deltaTime;
		}
		controller.Move (m_player * Time.deltaTime);

		//for Mobile
		if( (UltimateJoystick.GetDistance ("Atk") > 0.7f)&&player_status.player_amm>0)
		{
			//Shoot
			anim.SetBool("a_Shoot",true);
		} else
		{
			// a_Shoot stays off unless the attack stick is pushed past 70% and ammo remains.
			anim.SetBool("a_Shoot",false);
		}

		// Reload Gun
		if (player_status.player_amm == 0) {
			// The IsInvoking guard gives one reload notice and one 2-second reload per empty
			// magazine.
			if (!IsInvoking ("ReloadGun")) {
				GameObject TxtReload = Instantiate (Resources.Load ("Amm_reload")) as GameObject;
				TxtReload.transform.SetParent (UI_Player.In.panel_reload.transform, false);
				Invoke ("ReloadGun", 2);
			}
		}


		if (UltimateJoystick.GetJoystickState("Atk")) {			
			float h2 = UltimateJoystick.GetHorizontalAxis ("Atk");
			float v2 = UltimateJoystick.GetVerticalAxis ("Atk");
			Vector3 pos2 = (v2 * m_CamForward + h2 * m_Cam.right);

			// Turns toward the attack stick direction, blending by 20 times deltaTime each frame.
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation(pos2,new Vector3(0,Mathf.Abs(transform.position.y),0)), 20 * Time.deltaTime);
		}
	}

	public void Con_PC(){
		m_CamForward = Vector3.Scale (m_Cam.forward, new Vector3 (1, 0, 1)).normalized;
		Vector3 pos = Vector3.zero;
		// Get Location
		float h = Input.GetAxisRaw ("Horizontal");
		float v = Input.GetAxisRaw ("Vertical");
		// Raw axes are -1, 0 or 1, so keyboard movement is always at full speed.
		pos += (v * m_CamForward + h * m_Cam.right) * 15.0f;
		if (Input.GetButton ("Horizontal") || Input.GetButton("Vertical")) {
			anim.SetBool ("a_Move", true);
		} else {
			anim.SetBool ("a_Move", false);
		}


		m_player = new Vector3(pos.x,m_player.y,pos.z);
		if (!controller.isGrounded) {
			m_player.y -= gravity * Time.deltaTime;
		}
		controller.Move (m_player * Time.deltaTime);

		Turning ();


		if (Input.GetButton ("Fire1") &&player_status.player_amm>0) {
			//Shoot
			anim.SetBool("a_Shoot",true);
		} else {
			//Shoot
			anim.SetBool("a_Shoot",false);
		}
		// Reload Gun
		if (player_status.player_amm == 0) {
			if (!IsInvoking ("ReloadGun")) {
				GameObject TxtReload = Instantiate (Resources.Load ("Amm_reload")) as GameObject;
				TxtReload.transform.SetParent (UI_Player.In.panel_reload.transform, false);
				Invoke ("ReloadGun", 2);
			}
		}
	}


	/// <summary>
	/// Refills ammo to the held gun's AmmMax. If a picked-up gun is held, it then switches back to
	/// the starting gun on all clients, and UseGun refills again with that gun's AmmMax.
	/// </summary>
	private void ReloadGun(){
		//Reload
		player_status.player_amm = GetComponentInChildren<Player_Gun> ().AmmMax;
		//Set Gun Base
		if(player_status.GunBegin!=player_status.GunUse){
			photonView.RPC ("UseGun", PhotonTargets.AllViaServer,new object[]{player_status.GunBegin});
		}
			
	}



	void FixedUpdate(){
		if(photonView.isMine){
			UI_Player.In.TxtAmm.text = "AMM "+player_status.player_amm;
			UI_Player.In.TxtKill.text = "Kill "+player_status.player_score;
			// Check Hp
			if (!dead) {
				// The dead flag keeps death RPCs from being sent twice; Die clears it in the same
				// step.
				if (player_status.player_hp <= 0) {
					player_status.player_hp = 0;
					dead = true;
					// Team tickets change only when the stored game mode is "team".
					if(PlayerPrefs.GetString("gamemode")=="team"){
						if (player_status.color_team == Color.red) {
							// Any player not red, white included, counts as a blue loss.
							ControlMapTeam.In.GetComponent<PhotonView> ().RPC ("Kill_Red",PhotonTargets.All);
						} else {
							ControlMapTeam.In.GetComponent<PhotonView> ().RPC ("Kill_Blue",PhotonTargets.All);
						}
					}
					// player_kill is the last attacker, set by Player_Status when a bullet hits.
					if (player_status.player_kill != null) {
						player_status.player_kill.GetComponent<PhotonView> ().RPC ("addkill", PhotonTargets.All);
					}

					Die ();
				}
			}
		}

	}

	/// <summary>
	/// Teleports to a random spawn point of the player's own team and restores full health. The
	/// team's tagged spawn objects must exist.
	/// </summary>
	private void Die(){

		//tp
		if (player_status.color_team == Color.red) {
			transform.position = GameObject.FindGameObjectsWithTag ("Red") [Random.RandomRange(0,GameObject.FindGameObjectsWithTag("Red").Length)].transform.position;
		}else {
			transform.position = GameObject.FindGameObjectsWithTag ("Blue") [Random.RandomRange(0,GameObject.FindGameObjectsWithTag("Blue").Length)].transform.position;
		}

		// Set
		player_status.player_hp = player_status.player_hpmax;
		dead = false;
	}
	// Raycast and Aim to the ground
	void Turning()
	{
		// Turning
		Ray cameraRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit floorHit;
        // Casts only against layer_floor up to 1000 units; if nothing is hit, rotation stays
        // unchanged.
        if (Physics.Raycast (cameraRay.origin, cameraRay.direction, out floorHit, 1000, layer_floor))
        {
            Vector3 playerLook = floorHit.point - transform.position;
            // Zeroing y keeps the player upright when the aim point is above or below.
            playerLook.y = 0.0f;
            Quaternion newRot = Quaternion.LookRotation (playerLook);
            // Lerp clamps t to 1, so a value of 5 sets the rotation at once.
            transform.rotation = Quaternion.Lerp(transform.rotation, newRot, 5);
    
        }
	}
}
