// Stand-in for Photon PUN classic: one local client and no server. Online and offline both play in a
// room held in this process, the local client is the master client and owns every view, and the
// network's callbacks reach every behaviour of the scene on the next frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PunRPC : System.Attribute { }
public enum PhotonTargets { All, AllViaServer }
public enum CloudRegionCode { eu, us, asia }
public enum ClientState { Disconnected, ConnectedToMaster, Joined }
public struct PhotonMessageInfo { }

public class Room
{
	public bool visible = true;
}

public class PhotonView : Photon.MonoBehaviour
{
	public object[] instantiationData;
	/// <summary>
	/// Always true here, for every view; in PUN it is true only for views the local client
	/// controls.
	/// </summary>
	public bool isMine { get { return true; } }

	/// <summary>
	/// The target is ignored: the call runs at once on this object's own [PunRPC] methods of that
	/// name, where PUN sends it over the network to every client's copy of the view.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (UnityEngine.MonoBehaviour b in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList())
		{
			MethodInfo m = b.GetType().GetMethod(methodName);
			if (m == null || !m.IsDefined(typeof(PunRPC))) continue;
			m.Invoke(b, m.GetParameters().Length > parameters.Length ? parameters.Append(new PhotonMessageInfo()).ToArray() : parameters);
		}
	}
}

public class PhotonStream
{
	readonly Queue<object> data;
	public bool isWriting { get; private set; }
	public PhotonStream(bool write, object[] incomingData)
	{
		isWriting = write;
		data = new Queue<object>(incomingData ?? new object[0]);
	}
	public void SendNext(object obj) { data.Enqueue(obj); }
	public object ReceiveNext() { return data.Dequeue(); }
	public object[] ToArray() { return data.ToArray(); }
}

public static class PhotonNetwork
{
	public static bool connected, inRoom;
	public static Room room;
	public static ClientState connectionStateDetailed;
	public static CloudRegionCode CloudRegion;
	public static string gameVersion;
	static bool offline;

	public static bool isMasterClient { get { return inRoom; } }

	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			if (value) Connected(true);
			else if (offline) Disconnect();
		}
	}

	public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
	{
		CloudRegion = region;
		PhotonNetwork.gameVersion = gameVersion;
		Debug.Log("PUN: connected to region " + region + ", game version " + gameVersion);
		Connected(false);
		return true;
	}

	static void Connected(bool offlineMode)
	{
		offline = offlineMode;
		connected = true;
		inRoom = false;
		room = null;
		connectionStateDetailed = ClientState.ConnectedToMaster;
		Post("OnConnectedToMaster");
	}

	// The only client: no room is open for it to join.
	public static bool JoinRandomRoom()
	{
		Post("OnPhotonRandomJoinFailed");
		return true;
	}

	public static bool CreateRoom(string roomName)
	{
		room = new Room();
		inRoom = true;
		connectionStateDetailed = ClientState.Joined;
		Post("OnJoinedRoom");
		return true;
	}

	public static bool LeaveRoom(bool becomeInactive = true)
	{
		room = null;
		inRoom = false;
		connectionStateDetailed = ClientState.ConnectedToMaster;
		Post("OnLeftRoom");
		return true;
	}

	public static void Disconnect()
	{
		offline = connected = inRoom = false;
		room = null;
		connectionStateDetailed = ClientState.Disconnected;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		GameObject g = Object.Instantiate(Resources.Load(prefabName), position, rotation) as GameObject;
		g.GetComponent<PhotonView>().instantiationData = data;
		return g;
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		return Instantiate(prefabName, position, rotation, group, data);
	}

	public static void Destroy(GameObject targetGo) { Object.Destroy(targetGo); }

	static void Post(string message)
	{
		Engine.next.Add(() => Engine.Live<UnityEngine.MonoBehaviour>().ForEach(b => Engine.Call(b, message)));
	}
}
