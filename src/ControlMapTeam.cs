/*
 * Runs one team match round. On the master client, a one-second loop spawns AI bots, alternating
 * teams, until the combined count of Player- and AI-tagged objects reaches aimax, and keeps up to
 * five gun pickups in the world. A second one-second loop counts the match clock down. Team
 * tickets and the clock travel to other clients through OnPhotonSerializeView, and the
 * Kill_Red/Kill_Blue RPCs lower the tickets. FixedUpdate ends the round when a ticket count or the
 * clock reaches zero, pays the local player gold into PlayerPrefs, shows the end panel, and
 * refreshes the team UI every step.
 */
using UnityEngine;

public class ControlMapTeam : Photon.MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so In returns null until this object has started.
	/// </summary>
	public static ControlMapTeam instance;
	public int AI_Offline=8;
	public int AI_Online=3;
	public int team_red;
	public int team_redMax;
	public int team_blue;
	public int team_blueMax;
	public int time_game;
	/// <summary>
	/// Latches the end of the round so gold is paid and the end panel is shown only once.
	/// </summary>
	bool win;
	public static ControlMapTeam In {
		get
		{      
			return instance;     
		}
	}
	int aimax;
	void Start()
	{
		instance = this;
		// Tickets start full, and each Kill_Red or Kill_Blue RPC removes one.
		team_red = team_redMax;  
		team_blue = team_blueMax;
		// Both SetTime and CreAI re-arm themselves with Invoke each second, so they run for the
		// object's lifetime. Each tick checks for master client status, so a client that becomes
		// master takes over the work.
		Invoke("SetTime",1);
		Invoke("CreAI",1);
		if (PhotonNetwork.offlineMode == true) {
			aimax = AI_Offline;
		}else {
			aimax = AI_Online;
		}

	}
	void CreAI(){
		if(PhotonNetwork.inRoom&&PhotonNetwork.isMasterClient){
			if (GameObject.FindGameObjectsWithTag ("Player").Length+GameObject.FindGameObjectsWithTag ("AI").Length < aimax) {
				
				object[] tmpObj = new object[4];
				// Picks the team from the parity of the current head count, e.g. 3 present gives 1
				// (blue) and 4 gives 0 (red). Player_Status.Start reads this array as [0] team,
				// [1] name, [2] gun index and [3] hat index.
				tmpObj [0] = (GameObject.FindGameObjectsWithTag ("Player").Length+GameObject.FindGameObjectsWithTag ("AI").Length) % 2;
				// The int overload excludes the upper bound, so names run from Player0 to
				// Player9999.
				tmpObj [1] = "Player"+Random.RandomRange(0,10000);

				tmpObj [2] = Random.RandomRange (0, Scr_GameData.In.itemGun_ALL.Count);
				tmpObj [3] = Random.RandomRange (0, Scr_GameData.In.itemHat_ALL.Count);

				if ((int)tmpObj [0] == 0) {
					// Spawns at a random Red-tagged object; at least one must exist in the scene.
					Vector3 spawn = GameObject.FindGameObjectsWithTag ("Red") [Random.RandomRange(0,GameObject.FindGameObjectsWithTag("Red").Length)].transform.position;
					PhotonNetwork.InstantiateSceneObject ("AI01", spawn, Quaternion.identity, 0, tmpObj);
				}else {
					Vector3 spawn = GameObject.FindGameObjectsWithTag ("Blue") [Random.RandomRange(0,GameObject.FindGameObjectsWithTag("Blue").Length)].transform.position;
					PhotonNetwork.InstantiateSceneObject ("AI01", spawn, Quaternion.identity, 0, tmpObj);
				}
			}
			// item drop
			if (GameObject.FindGameObjectsWithTag ("ItemDrop").Length < 5) {
				object[] tmpObj = new object[1];
				// The lower bound of 1 means gun index 0 is never dropped. ItemDrop.Start reads
				// this value as itemNum.
				tmpObj [0] = Random.RandomRange (1,Scr_GameData.In.itemGun_ALL.Count);

				// Picks a random point in the rectangle of plus or minus MapSize (MapSize.y serves
				// as the z extent) at height 1, then snaps it onto the navmesh.
				Vector3 spawn = new Vector3(Random.Range(-ConnectGame.In.MapSize.x,ConnectGame.In.MapSize.x), 1,Random.Range(-ConnectGame.In.MapSize.y,ConnectGame.In.MapSize.y));

						PhotonNetwork.InstantiateSceneObject ("Item_Drop", RandomNavSphere(spawn,-1), Quaternion.identity, 0, tmpObj);

			}

		}
		Invoke("CreAI",1);
	}


	/// <summary>
	/// Returns the nearest navmesh point within 100 units of the given position. If none is found,
	/// the input is returned unchanged. A layermask of -1 accepts every area.
	/// </summary>
	public static Vector3 RandomNavSphere (Vector3 randDirection, int layermask) { 
		UnityEngine.AI.NavMeshHit hit; 
		if (!UnityEngine.AI.NavMesh.SamplePosition (randDirection, out hit, 100, layermask)) {
			return randDirection;
		}
		  
		return hit.position;
	} 


	private void SetTime(){
		// Only the master decrements the clock; other clients receive it through
		// OnPhotonSerializeView.
		if (PhotonNetwork.inRoom&&PhotonNetwork.isMasterClient&&time_game>0) {
			time_game -= 1;
			// Hides the room from the lobby list once 120 seconds remain.
			if (time_game == 120) {
				PhotonNetwork.room.visible = false;
			}
		}
		Invoke("SetTime",1);
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Read order must match write order: red, blue, time.
		if (stream.isWriting) {
			stream.SendNext (team_red);
			stream.SendNext (team_blue);
			stream.SendNext (time_game);
		} else {
			team_red = (int)stream.ReceiveNext();
			team_blue = (int)stream.ReceiveNext();
			time_game = (int)stream.ReceiveNext();
		}
	}
	/// <summary>
	/// Player_Control sends this to all clients when a red player dies, so every copy decrements
	/// locally.
	/// </summary>
	[PunRPC]
	public void Kill_Red(){
		team_red -= 1;
	}

	[PunRPC]
	public void Kill_Blue(){
		team_blue -= 1;
	}

	void FixedUpdate(){
		if (!win) {
			// If both sides are reduced together, the tie branch below pays only kill gold.
			if ((team_red <= 0) || (team_blue <= 0) || (time_game <= 0)) {
				// win
				//set gold
				PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold")+UI_GameTeam.In.player.GetComponent<Player_Status>().player_score);
				UI_GameTeam.In.txt_kill.text = "Kill #"+UI_GameTeam.In.player.GetComponent<Player_Status>().player_score;

				// Example: red 0, blue 3, local player blue gives a 50 gold bonus plus kill gold.
				// A tie or a losing team gives kill gold only.
				if (team_blue > team_red && UI_GameTeam.In.player.GetComponent<Player_Status>().color_team == Color.blue) {
						UI_GameTeam.In.txt_gold.text = "Win +50G \nKill +"+UI_GameTeam.In.player.GetComponent<Player_Status>().player_score+"G";

						PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") + 50);

				} else if (team_red > team_blue && UI_GameTeam.In.player.GetComponent<Player_Status>().color_team == Color.red) {
						UI_GameTeam.In.txt_gold.text = "Win +50G \nKill +"+UI_GameTeam.In.player.GetComponent<Player_Status>().player_score+"G";

						PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") + 50);

				}else {
					UI_GameTeam.In.txt_gold.text = "Kill +"+UI_GameTeam.In.player.GetComponent<Player_Status>().player_score+"G";
				}


					UI_GameTeam.In.panel_end.active = true;

				win = true;	

				if (PhotonNetwork.isMasterClient) {
					// Setting aimax to 0 stops CreAI from spawning more bots.
					aimax = 0;
				}

			}
		}

		//Set UI
		UI_GameTeam.In.TextBlueNum.text = team_blue.ToString ();
		UI_GameTeam.In.TextRedNum.text = team_red.ToString ();

		// Fill fraction, e.g. 6 of 10 gives 0.6; the Max fields must be nonzero.
		UI_GameTeam.In.sliederBlue.value = (float)team_blue / (float)team_blueMax;
		UI_GameTeam.In.sliederRed.value = (float)team_red / (float)team_redMax;

		// Formats the clock as mm:ss, e.g. 125 seconds gives "02:05".
		UI_GameTeam.In.TineGame.text = (time_game / 60).ToString ("00") + ":" + (time_game % 60).ToString ("00");
	}



}
