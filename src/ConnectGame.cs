/*
 * Joins or starts a team match when the game scene loads. Awake records the static instance, sets
 * the mode to team and goes offline when the saved mode says so; Start then joins a random room or
 * connects to the saved region. Photon callbacks carry on: a failed join creates a room, a joined
 * room spawns this player, and leaving returns to the shop.
 */
using UnityEngine;

public class ConnectGame : Photon.MonoBehaviour {
	public static ConnectGame instance;
	public Vector2 MapSize;
	public static ConnectGame In {
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		instance = this;
		PlayerPrefs.SetString("gamemode", "team");
		PhotonNetwork.offlineMode = PlayerPrefs.GetString("mode") == "offline";
	}
	void Start()
	{
		if (PhotonNetwork.offlineMode) {
			return;
		}
		if (PhotonNetwork.connected) {
			PhotonNetwork.JoinRandomRoom();
		} else {
			PhotonNetwork.ConnectToRegion((CloudRegionCode)System.Enum.Parse(typeof(CloudRegionCode), Scr_GameData.In.SVPhoton, true), Scr_GameData.In.verPhoton);
		}
	}
	void OnConnectedToMaster(){
		PhotonNetwork.JoinRandomRoom();
	}
	void OnPhotonRandomJoinFailed(){
		PhotonNetwork.CreateRoom(null);
	}
	void OnJoinedRoom(){
		object[] tmpObj = new object[4];
		// Team from the count of Player-tagged objects before this one spawns: 0 gives 0 (Red
		// spawns), 1 gives 1 (Blue).
		tmpObj [0] = GameObject.FindGameObjectsWithTag ("Player").Length % 2;
		tmpObj [1] = PlayerPrefs.GetString("name");
		tmpObj [2] = PlayerPrefs.GetInt("gun_sel");
		tmpObj [3] = PlayerPrefs.GetInt("hat_sel");

		GameObject[] spawns = GameObject.FindGameObjectsWithTag (((int)tmpObj [0] == 0) ? "Red" : "Blue");
		PhotonNetwork.Instantiate ("Player", spawns [Random.RandomRange(0,spawns.Length)].transform.position, Quaternion.identity, 0, tmpObj);
	}
	void OnLeftRoom(){
		Application.LoadLevel("room_shop");
	}
}
