/*
 * Runs a shop screen for guns and hats, keeping all state in PlayerPrefs. "gold" holds the
 * balance, "gunN" or "hatN" set to 1 marks item N as owned, and "gun_sel" or "hat_sel" holds the
 * saved selection. Start draws two pairs of models: a browsing preview under gun and hat, and the
 * saved selection under ShowGun and ShowHat. The arrow handlers move the preview index and switch
 * between the Buy and Select buttons. Buying spends gold, and selecting saves the index and
 * redraws the showcase through ShowModelGun.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop_Player : MonoBehaviour {

    public Text txt_Gold;

    /// <summary>
    /// These parents hold the model of the saved selection, and ShowModelGun replaces their child
    /// 0.
    /// </summary>
    public GameObject ShowGun;
    public GameObject ShowHat;



    /// <summary>
    /// These parents hold the browsing preview; the arrow handlers destroy child 0 and add the
    /// model at int_gun or int_hat.
    /// </summary>
    public GameObject gun;
    public GameObject hat;

    public GameObject btnGunLeft;
    public GameObject btnGunRight;

    public GameObject btnSelectGun;
    public GameObject btnSelectHat;

    public GameObject btnHatLeft;
    public GameObject btnHatRight;

    public GameObject btnGunBuy;
    public GameObject btnHatBuy;
    //=========================
    public int int_gun;
    /// <summary>
    /// int_gun and int_hat index Scr_GameData.In.itemGun_ALL and itemHat_ALL for the item being
    /// browsed, which can differ from the saved selection.
    /// </summary>
    public int int_hat;
    // Use this for initialization
    void Start()
    {
        // On first run the balance key is created at 0, so later reads and purchases all use one
        // key.
        if (!PlayerPrefs.HasKey("gold"))
            PlayerPrefs.SetInt("gold", 0);

        GetGoldTxt();

        // Item 0 of each list is marked owned on every start, so the default gun and hat never
        // need buying.
        PlayerPrefs.SetInt("gun0", 1);
        PlayerPrefs.SetInt("hat0", 1);

        btnGunBuy.active = false;
        btnHatBuy.active = false;


        // Browsing starts at the saved selection, or at 0 when none is saved, and the left arrow
        // hides at the first item.
        int_gun = (PlayerPrefs.HasKey("gun_sel")) ? PlayerPrefs.GetInt("gun_sel") : 0;
        if (int_gun == 0)
        {
            btnGunLeft.active = false;
        }


        int_hat = (PlayerPrefs.HasKey("hat_sel")) ? PlayerPrefs.GetInt("hat_sel") : 0;
        if (int_hat == 0)
        {
            btnHatLeft.active = false;
        }

        // In the preview copy Player_Gun is disabled so its script does not run, and the object
        // and its mesh go on the Model layer.
        GameObject g = Instantiate(Scr_GameData.In.itemGun_ALL[int_gun].obj, Vector3.zero, Quaternion.identity);
        g.GetComponent<Player_Gun>().enabled = false;
        // Passing false keeps the zero position as local, so the model sits at its parent's
        // origin.
        g.transform.SetParent(gun.transform, false);
        g.layer = LayerMask.NameToLayer("Model");
        // Guns need a MeshRenderer somewhere in them because there is no null check here; hats may
        // lack one.
        g.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Model");

        GameObject h = Instantiate(Scr_GameData.In.itemHat_ALL[int_hat].obj, Vector3.zero, Quaternion.identity);

        h.transform.SetParent(hat.transform, false);
        h.layer = LayerMask.NameToLayer("Model");
        if (h.GetComponentInChildren<MeshRenderer>() != null)
        {
            h.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Model");
        }
        
            ShowModelGun();
    }

    /// <summary>
    /// Rebuilds the showcase from the saved keys, not from int_gun and int_hat, so it shows what
    /// SelectGun or SelectHat stored. Destroy takes effect at frame end, so the old and new models
    /// both exist until then.
    /// </summary>
    public void ShowModelGun()
    {
        int GunSel = (PlayerPrefs.HasKey("gun_sel")) ? PlayerPrefs.GetInt("gun_sel") : 0;
        int HatSel = (PlayerPrefs.HasKey("hat_sel")) ? PlayerPrefs.GetInt("hat_sel") : 0;
        if (ShowGun.transform.GetChildCount() > 0)
        {
            Destroy(ShowGun.transform.GetChild(0).gameObject);
        }
        if (ShowHat.transform.GetChildCount() > 0)
        {
            Destroy(ShowHat.transform.GetChild(0).gameObject);
        }

        GameObject GunObj = Instantiate(Scr_GameData.In.itemGun_ALL[GunSel].obj, Vector3.zero, Quaternion.identity);
        GunObj.GetComponent<Player_Gun>().enabled = false;
        GunObj.transform.SetParent(ShowGun.transform, false);
        GunObj.layer = LayerMask.NameToLayer("Model");
        GunObj.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Model");

        GameObject HatObj = Instantiate(Scr_GameData.In.itemHat_ALL[HatSel].obj, Vector3.zero, Quaternion.identity);

        HatObj.transform.SetParent(ShowHat.transform, false);
        HatObj.layer = LayerMask.NameToLayer("Model");
        if (HatObj.GetComponentInChildren<MeshRenderer>() != null)
        {
            HatObj.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Model");
        }
        
    }

    public void SelectGun()
    {
        // Saves the browsed gun as the selection and redraws the showcase; Select then hides
        // because this gun is already chosen.
        PlayerPrefs.
            SetInt("gun_sel",int_gun);
        ShowModelGun();
        btnSelectGun.active = false;

    }

    public void SelectHat()
    {
        PlayerPrefs.
            SetInt("hat_sel", int_hat);
        ShowModelGun();
        btnSelectHat.active = false;
    }

    public void BtnStartMap()
    {
        // Loads the game scene by name, so that scene must be in the build.
        Application.LoadLevel("room_game");
    }


    public void GetGoldTxt()
    {
        // Shows the balance with a G suffix, for example 150 gold gives "150G".
        txt_Gold.text = PlayerPrefs.GetInt("gold") + "G";
    }

    /// <summary>
    /// step is added to the index. With 4 guns at index 3, +1 gives 4, clamped back to 3, and the
    /// right arrow hides.
    /// </summary>
    public void BtnGunRL(int step)
    {
        
        // Child 0 is the old preview, because the Destroy from any earlier click has already run
        // by the next frame.
        Destroy(gun.transform.GetChild(0).gameObject);
        int_gun = int_gun + step;

        // Both arrows are shown first and clamping then hides the end that was reached; a list
        // with one item hides both.
        btnGunLeft.active = true;
        btnGunRight.active = true;
        // Stepping below the start, for example 0 + -1 = -1, clamps back to 0.
        if (int_gun <= 0)
        {
            int_gun = 0;
            btnGunLeft.active = false;
        }
        if (int_gun >= Scr_GameData.In.itemGun_ALL.Count - 1)
        {
            int_gun = Scr_GameData.In.itemGun_ALL.Count - 1;
            btnGunRight.active = false;
        }



        GameObject g = Instantiate(Scr_GameData.In.itemGun_ALL[int_gun].obj, Vector3.zero, Quaternion.identity);
        g.GetComponent<Player_Gun>().enabled = false;
        g.transform.SetParent(gun.transform, false);
        g.layer = LayerMask.NameToLayer("Model");
        g.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Model");

        // An owned gun shows Select unless it is the saved selection, in which case neither button
        // shows. An unowned gun shows Buy with its price, for example "500G".
        if (PlayerPrefs.HasKey("gun" + int_gun) && PlayerPrefs.GetInt("gun" + int_gun) == 1)
        {
            btnSelectGun.active = true;
            if (PlayerPrefs.GetInt("gun_sel") == int_gun)
            {
                btnSelectGun.active = false;
            }
            btnGunBuy.active = false;
        }
        else
        {
            btnSelectGun.active = false;
            btnGunBuy.active = true;
            btnGunBuy.GetComponentInChildren<Text>().text = Scr_GameData.In.itemGun_ALL[int_gun].price_gold.ToString() + "G";
        }

    }

    /// <summary>
    /// Works like BtnGunRL for hats, except no Player_Gun is disabled and the mesh layer is set
    /// only when a MeshRenderer exists.
    /// </summary>
    public void BtnHatRL(int step)
    {
        Destroy(hat.transform.GetChild(0).gameObject);
        int_hat = int_hat + step;

        btnHatLeft.active = true;
        btnHatRight.active = true;
        if (int_hat <= 0)
        {
            int_hat = 0;
            btnHatLeft.active = false;
        }
        if (int_hat >= Scr_GameData.In.itemHat_ALL.Count - 1)
        {
            int_hat = Scr_GameData.In.itemHat_ALL.Count - 1;
            btnHatRight.active = false;
        }


        GameObject h = Instantiate(Scr_GameData.In.itemHat_ALL[int_hat].obj, Vector3.zero, Quaternion.identity);

        h.transform.SetParent(hat.transform, false); 
        h.layer = LayerMask.NameToLayer("Model");
        if (h.GetComponentInChildren<MeshRenderer>() != null)
        {
            h.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("Model");
        }

        if (PlayerPrefs.HasKey("hat" + int_hat) && PlayerPrefs.GetInt("hat" + int_hat) == 1)
        {
            btnSelectHat.active = true;
            if (PlayerPrefs.GetInt("hat_sel") == int_hat)
            {
                btnSelectHat.active = false;
            }
            btnHatBuy.active = false;
        }
        else
        {
            btnSelectHat.active = false;
            btnHatBuy.active = true;
            btnHatBuy.GetComponentInChildren<Text>().text = Scr_GameData.In.itemHat_ALL[int_hat].price_gold.ToString() + "G";
        }
    }
    public void BtnBuyGun()
    {
        // The purchase happens only when the balance covers the price; with 300 gold and a price
        // of 200, the gun is marked owned and 100 remains. Otherwise nothing changes.
        if (PlayerPrefs.GetInt("gold") >= Scr_GameData.In.itemGun_ALL[int_gun].price_gold)
        {
            PlayerPrefs.SetInt("gun" + int_gun, 1);
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - Scr_GameData.In.itemGun_ALL[int_gun].price_gold);
            btnGunBuy.active = false;
            btnSelectGun.active = true;
            GetGoldTxt();
        }        
    }

    public void BtnBuyHat()
    {
        if (PlayerPrefs.GetInt("gold") >= Scr_GameData.In.itemHat_ALL[int_hat].price_gold)
        {
            PlayerPrefs.SetInt("hat" + int_hat, 1);
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - Scr_GameData.In.itemHat_ALL[int_hat].price_gold);
            btnHatBuy.active = false;
            btnSelectHat.active = true;
            GetGoldTxt();
        }        
    }
    /// <summary>
    /// Disconnects from Photon and returns to the name scene.
    /// </summary>
    public void Btn_Back()
    {
        PhotonNetwork.Disconnect();
        Application.LoadLevel("room_name");
    }
}
