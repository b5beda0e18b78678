using UnityEngine;
using UnityEngine.UI;

public class Scr_Reward : MonoBehaviour {
	public Text txtGold;
	// Use this for initialization
	void Awake () {

	}

	public void btnWatch(){
	}
}
