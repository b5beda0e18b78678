/*
 * Toggles mute: an active imgPid means muted. Start matches the global volume to it, and btnSound
 * flips both.
 */
using UnityEngine;

public class Scr_Music : MonoBehaviour {
	public GameObject imgPid;

    void Start () {
		if (imgPid.active) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
    }

	public void btnSound(){
		if (imgPid.active) {
			AudioListener.volume = 1;
			imgPid.active = false;
		} else {
			AudioListener.volume = 0;
			imgPid.active = true;
		}
	}
}
