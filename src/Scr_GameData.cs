/*
 * Serves as a settings asset loaded lazily from Resources as "GameSetting" on first access of In,
 * then cached. Its gun and hat lists are indexed by the ids passed in instantiation data and in
 * UseGun.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scr_GameData : ScriptableObject {
    public static Scr_GameData instance;
    [System.Serializable]
    public class Item_Data
    {
        public GameObject obj;
        public int price_gold=100;
        public int price_dimon=100;
    }


    [SerializeField]
    public string verPhoton;
    [SerializeField]
    public string SVPhoton;

    [SerializeField]
    public List<Item_Data> itemGun_ALL = new List<Item_Data>();

    [SerializeField]
    public List<Item_Data> itemHat_ALL = new List<Item_Data>();

    public static Scr_GameData In
    {
        get
        {
            // If the asset is missing, In returns null and tries again on the next access.
            if (instance == null) instance = Resources.Load("GameSetting") as Scr_GameData;
            return instance;
        }
    }


}
