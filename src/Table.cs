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

	public int top;

	// Use this for initialization
	void Start () {
		 
	}

	// Update is called once per frame
	void Update () {
		if (PhotonNetwork.inRoom) {
			List<Table_score> Item = new List<Table_score> ();



				foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
					if (player.transform.GetComponent<Player_Status> ()) {
					int s = player.transform.GetComponent<Player_Status> ().player_score;
					string xstr = player.transform.GetComponent<Player_Status> ().player_name;
					Color ccc = player.transform.GetComponent<Player_Status> ().color_team;
					Item.Add (new Table_score { info_player = xstr, score = s, color=ccc});
					}
				}



				IOrderedEnumerable<Table_score> items = Item.OrderByDescending(s => s.score);
			int i=0;

				for (i = 0; i < items.Count(); i++) {
					if (i == top) {
						break;
					}
					info_player_text [i].color = items.ElementAt (i).color;
					info_player_text [i].text = string.Format ("{1} : {0}", items.ElementAt (i).info_player , items.ElementAt (i).score);
				}


				for ( ; i < info_player_text.Length; i++) {
					info_player_text [i].text = string.Empty;
				}

			
		} else {
			info_player_text [0].text = PhotonNetwork.connectionStateDetailed.ToString ();
		}
	}
}
