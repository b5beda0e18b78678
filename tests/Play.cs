using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh player: nothing saved, no connection, nothing held, on a computer online.
public class Play
{
	protected static void Open(string scene)
	{
		Example.Setup();
		PhotonNetwork.Disconnect();
		Engine.Frame();
		PlayerPrefs.DeleteAll();
		Input.axes.Clear();
		UltimateJoystick.sticks.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Scr_GameData.In.SVPhoton = "EU";
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static void Do(params string[] acts)
	{
		foreach (string act in acts) Example.Do(act);
	}

	// From the name screen: the acts there, then on through the shop into a match.
	protected static Player_Status Match(params string[] acts)
	{
		Do(acts);
		Do("click BtnStartMap", "wait 0.2");
		return Local;
	}

	protected static Player_Status Local { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Status>(); } }
	protected static Player_Status[] Bots { get { return GameObject.FindGameObjectsWithTag("AI").Select(g => g.GetComponent<Player_Status>()).ToArray(); } }
	protected static T Find<T>() where T : Component { return Object.FindObjectsOfType<T>()[0]; }
	protected static bool Shown(string name) { return Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name); }
	protected static string TextOf(string name) { return Object.FindObjectsOfType<Text>().First(t => t.gameObject.name == name).text; }
	protected static string Model(GameObject holder) { return holder.transform.GetChild(0).gameObject.name; }

	// A bullet of the shooter's, fired from two steps away straight into the target.
	protected static void Hit(Player_Status shooter, Player_Status target, float atk)
	{
		var amm = Object.Instantiate(Resources.Load("Amm"), target.transform.position - Vector3.forward * 2, Quaternion.identity) as GameObject;
		amm.GetComponent<ScrAmm>().Player_ref = shooter.gameObject;
		amm.GetComponent<ScrAmm>().atk = atk;
		amm.GetComponent<Rigidbody>().AddForce(Vector3.forward * 8000);
		Engine.Frame();
	}
}
