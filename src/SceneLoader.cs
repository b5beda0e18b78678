/*
 * Loads a scene asynchronously behind a loading panel. LoadScene starts a coroutine that shows the
 * panel, holds activation while logging progress, and lets the scene activate once loading reaches
 * the ready point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour 
{
	public static SceneLoader instance;
    public GameObject panel_loading;
	public static SceneLoader In{
		get{ return instance;}
	}


    void Start() { instance = this;}
    public void LoadScene(string scene)
	{
		StartCoroutine (AsynchronousLoad (scene));
	}
 
	IEnumerator AsynchronousLoad (string scene)
	{
		// Waits one frame before showing the panel.
		yield return null;
        panel_loading.SetActive(true);
		AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
		ao.allowSceneActivation=false;

		while (! ao.isDone)
		{
			// Unity reports at most 0.9 while activation is held, so dividing maps progress to
			// 0-1.
			float progress = Mathf.Clamp01(ao.progress / 0.9f);
			Debug.Log ("Loading progress: " + (progress*100) + "%");

			// Once loading reaches 0.9, activation is allowed and the scene switches; isDone then
			// ends the loop.
			if (ao.progress == 0.9f)
			{
				Debug.Log ("Press a key to start");
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
}
