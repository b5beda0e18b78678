/*
 * Rebuilds a scoreboard every frame while in a room. It gathers Player_Status from Player-tagged
 * objects, so AI-tagged bots are left out. It sorts them by score, highest first, and fills up to
 * top text slots in team color, clearing the rest. Outside a room, the first slot shows the
 * connection state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class Table : MonoBehaviour {
	public Text[] info_player_text;

	public struct Table_score{
		public string info_player;
		public int score;
		public Color color;
	}

	/// <summary>
	/// Should not exceed the number of text slots in info_player_text.
	/// </summary>
	public int top;

	// Use this for initialization
	void Start () {
		 
	}

	// Update is called once per frame
	void Update () {
		if (PhotonNetwork.inRoom) {
			List<Table_score> scores = new List<Table_score> ();



				foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
					Player_Status status = player.transform.GetComponent<Player_Status> ();
					if (status) {
					scores.Add (new Table_score { info_player = status.player_name, score = status.player_score, color = status.color_team});
					}
				}



				IOrderedEnumerable<Table_score> items = scores.OrderByDescending(s => s.score);
			int i=0;

				for (i = 0; i < items.Count(); i++) {
					if (i == top) {
						break;
					}
					info_player_text [i].color = items.ElementAt (i).color;
					// Score comes first, e.g. "5 : Player42".
					info_player_text [i].text = string.Format ("{1} : {0}", items.ElementAt (i).info_player , items.ElementAt (i).score);
				}


				// Continues from where filling stopped and blanks the remaining slots.
				for ( ; i < info_player_text.Length; i++) {
					info_player_text [i].text = string.Empty;
				}

			
		} else {
			info_player_text [0].text = PhotonNetwork.connectionStateDetailed.ToString ();
		}
	}
}
