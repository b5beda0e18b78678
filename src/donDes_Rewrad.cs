/*
 * Keeps only the first instance alive across scene loads; any later copy, such as one from
 * reloading its scene, is deactivated rather than destroyed.
 */
using UnityEngine;

public class donDes_Rewrad : MonoBehaviour 
{
    static bool created = false;
	// Use this for initialization
  
    void Awake()
    {   
        if(!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
            Debug.Log("Awake: " + this.gameObject);
        } else {
            this.gameObject.active = false;
        }
       
    }

}
