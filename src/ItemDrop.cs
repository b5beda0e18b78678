using UnityEngine;

public class ItemDrop : Photon.MonoBehaviour {
	public int itemNum;
	public GameObject model;
	// Use this for initialization
	void Start () {
		object[] tmpObjA = photonView.instantiationData;

		if(tmpObjA!=null){
			itemNum = (int)tmpObjA [0];

			GameObject zz = Instantiate (Scr_GameData.In.itemGun_ALL[itemNum].obj,Vector3.zero,Quaternion.identity);
			zz.GetComponent<Player_Gun> ().enabled = false;
			zz.transform.SetParent (model.transform, false);
		}else {
			itemNum = 1;

			GameObject zz = Instantiate (Scr_GameData.In.itemGun_ALL[itemNum].obj,Vector3.zero,Quaternion.identity);
			zz.GetComponent<Player_Gun> ().enabled = false;
			zz.transform.SetParent (model.transform, false);
		}
	}

    [PunRPC]
    public void Del(){
		// Destroy
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.Destroy(gameObject);
		}
    }

}
