/*
 * Drives the name and region screen: it stores a random default name on first run, drops any
 * Photon connection, and sets the dropdown from the saved region. Online mode needs internet
 * reachability; both modes record the mode and load the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Name : MonoBehaviour
{
    public GameObject not_InterNet;
    public InputField inputName;
    public Dropdown dropdown;

    void Start()
    {
        if (!PlayerPrefs.HasKey("name"))
            PlayerPrefs.SetString("name", "player" + Random.RandomRange(100,10000));

        inputName.text = PlayerPrefs.GetString("name");

        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
        // Indices 0 to 2 must hold EU, US and ASIA because SetSvPhoton stores the chosen option's
        // text; any other value leaves the dropdown as it is.
        if (Scr_GameData.In.SVPhoton == "EU")
        {
            dropdown.value = 0;
        }
        if (Scr_GameData.In.SVPhoton == "US")
        {
            dropdown.value = 1;
        }
        if (Scr_GameData.In.SVPhoton == "ASIA")
        {
            dropdown.value = 2;
        }
    }
    public void SetSvPhoton(Dropdown region)
    {
        Scr_GameData.In.SVPhoton = region.options[region.value].text;
    }
    public void SetName(InputField input)
    {
        PlayerPrefs.SetString("name", input.text);
    }
    public void Btn_Online()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            not_InterNet.active = true;
            // The warning hides after two seconds through Disnot_InterNet, which is invoked by
            // name.
            Invoke("Disnot_InterNet", 2);
        }
        else
        {
            PlayerPrefs.SetString("mode", "online");

            Application.LoadLevel("room_shop");
        }
    }

    public void Btn_Offline()
    {
        PlayerPrefs.SetString("mode", "offline");

        Application.LoadLevel("room_shop");
    }
    public void Disnot_InterNet()
    {
        not_InterNet.active = false;
    }
}
