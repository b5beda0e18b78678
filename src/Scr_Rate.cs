/*
 * Opens the store page for rating. Android and any unlisted platform get the same listing, while
 * iPhone and the OS X web player get the iOS store listing.
 */
using UnityEngine;

public class Scr_Rate : MonoBehaviour {

void Start () {
    }

	public void btnRate(){

        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameapp");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            Application.OpenURL ("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameapp");
        }
	    }
}
