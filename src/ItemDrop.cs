/*
 * Represents a gun pickup. Start reads the gun index from the instantiation data that
 * ControlMapTeam.CreAI supplies, falling back to index 1, and attaches a copy of that gun model as
 * the pickup's visuals. Player_Status.OnTriggerEnter reads itemNum, then calls Del on all clients.
 */
using UnityEngine;

public class ItemDrop : Photon.MonoBehaviour {
	public int itemNum;
	public GameObject model;
	// Use this for initialization
	void Start () {
		object[] tmpObj = photonView.instantiationData;

		if(tmpObj!=null){
			itemNum = (int)tmpObj [0];

			GameObject gunModel = Instantiate (Scr_GameData.In.itemGun_ALL[itemNum].obj,Vector3.zero,Quaternion.identity);
			// Disabling Player_Gun keeps the displayed model from firing.
			gunModel.GetComponent<Player_Gun> ().enabled = false;
			gunModel.transform.SetParent (model.transform, false);
		}else {
			itemNum = 1;

			GameObject gunModel = Instantiate (Scr_GameData.In.itemGun_ALL[itemNum].obj,Vector3.zero,Quaternion.identity);
			gunModel.GetComponent<Player_Gun> ().enabled = false;
			gunModel.transform.SetParent (model.transform, false);
		}
	}

    [PunRPC]
    public void Del(){
		// Destroy
        if (PhotonNetwork.isMasterClient)
        {
            // Runs on every client, but only the master removes the networked object.
            PhotonNetwork.Destroy(gameObject);
		}
    }

}
