/*
 * Holds references to the team match UI and exposes the most recently started instance through In.
 * In is null until Start has run, so any call made before that gets null.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameTeam : MonoBehaviour {
    static public UI_GameTeam instance;
    static public UI_GameTeam In
    {
        get
        {
            return instance;
        }
    }
    public GameObject player;
    public GameObject panel_end;
    public Text txt_kill;
    public Text txt_gold;

    public Slider sliederRed;
    public Slider sliederBlue;

    public Text TextRedNum;
    public Text TextBlueNum;

    public Text TineGame;

    public GameObject Log;

	// Use this for initialization
    void Start () {
        instance = this;
    }

    public void BtnExit()
    {
        // Leaves the current Photon room.
        PhotonNetwork.LeaveRoom(true);
    }
}
