/*
 * Holds references to the player HUD and exposes the instance through In, which stays null until
 * Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Player : MonoBehaviour {
    public static UI_Player instance;
    public Text TxtAmm;
    public Text TxtKill;

    public GameObject panel_reload;

    public static UI_Player In
    {
        get
        {
            return instance;
        }
    }
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
	}
}
