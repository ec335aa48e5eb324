// Stand-in for Photon PUN's PhotonNetwork and the Photon cloud: no network, a static in-process
// server with rooms per server address and app id. Callbacks go one frame later to every active
// MonoBehaviour, as PUN's handler sends them.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
	enum State { Disconnected, Connecting, Connected }

	static State state;
	static bool networkOn;
	static string appId;
	static Dictionary<string, List<Room>> servers = new Dictionary<string, List<Room>>();
	static List<GameObject> networked = new List<GameObject>();

	public static string ServerAddress = "";
	public static string playerName = "";
	public static Room room;
	public static bool isMasterClient;
	// For the host: the prefabs of the Resources folder that Instantiate copies.
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static bool connected { get { return state == State.Connected; } }

	// For the host: a new run, with no server state and the network on.
	public static void Reset()
	{
		state = State.Disconnected; networkOn = true; appId = null;
		servers.Clear(); networked.Clear(); prefabs.Clear();
		ServerAddress = playerName = ""; room = null; isMasterClient = false;
	}

	static void Callback(string name, object arg = null) { Engine.SendToAll(name, arg); }

	static List<Room> Rooms()
	{
		string key = ServerAddress + "/" + appId;
		if (!servers.ContainsKey(key)) servers[key] = new List<Room>();
		return servers[key];
	}

	static bool InLobby(string call)
	{
		if (connected && room == null) return true;
		Debug.LogError(call + " failed: the client is not connected or is in a room.");
		return false;
	}

	public static bool Connect(string serverAddress, int port, string applicationId, string gameVersion)
	{
		if (state != State.Disconnected)
		{
			Debug.LogWarning("Connect() only works when disconnected. Current state: " + state);
			return false;
		}
		state = State.Connecting;
		ServerAddress = serverAddress + ":" + port;
		appId = applicationId;
		Engine.NextFrame(() =>
		{
			if (state != State.Connecting) return;
			if (!networkOn)
			{
				state = State.Disconnected;
				Callback("OnFailedToConnectToPhoton");
				return;
			}
			state = State.Connected;
			Callback("OnConnectedToPhoton");
			JoinedLobby();
		});
		return true;
	}

	public static RoomInfo[] GetRoomList()
	{
		if (!connected) return new RoomInfo[0];
		return Rooms().FindAll(r => r.visible).ToArray();
	}

	public static PhotonPlayer[] playerList
	{
		get
		{
			List<PhotonPlayer> players = new List<PhotonPlayer>();
			if (room == null) return players.ToArray();
			players.Add(new PhotonPlayer(playerName));
			foreach (string other in room.others) players.Add(new PhotonPlayer(other));
			return players.ToArray();
		}
	}

	public static int GetPing() { return 0; }

	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		if (!InLobby("CreateRoom")) return;
		Engine.NextFrame(() =>
		{
			if (Rooms().Exists(r => r.name == roomName))
			{
				Callback("OnPhotonCreateRoomFailed");
				return;
			}
			Room made = new Room { name = roomName, visible = isVisible, open = isOpen, maxPlayers = maxPlayers };
			Rooms().Add(made);
			Enter(made);
			Callback("OnCreatedRoom");
			Callback("OnJoinedRoom");
		});
	}

	public static void JoinRoom(string roomName)
	{
		if (!InLobby("JoinRoom")) return;
		Engine.NextFrame(() =>
		{
			Room found = Rooms().Find(r => r.name == roomName);
			if (found == null || !found.open || (found.maxPlayers > 0 && found.playerCount >= found.maxPlayers))
			{
				Callback("OnPhotonJoinRoomFailed");
				return;
			}
			Enter(found);
			Callback("OnJoinedRoom");
		});
	}

	static void Enter(Room r)
	{
		isMasterClient = r.playerCount == 0;
		r.joined = true;
		room = r;
	}

	// You leave the room: the networked objects go, and a room left empty is gone.
	static void Exit()
	{
		foreach (GameObject go in networked) Object.Destroy(go);
		networked.Clear();
		room.joined = false;
		if (room.playerCount == 0) Rooms().Remove(room);
		room = null;
		isMasterClient = false;
		Engine.NextFrame(() => Callback("OnLeftRoom"));
	}

	public static void LeaveRoom()
	{
		if (room == null)
		{
			Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one.");
			return;
		}
		Exit();
		Engine.NextFrame(JoinedLobby);
	}

	// The lobby's room list comes from the server once the lobby is joined.
	static void JoinedLobby()
	{
		Callback("OnJoinedLobby");
		Engine.NextFrame(() => Callback("OnReceivedRoomListUpdate"));
	}

	public static void Disconnect()
	{
		if (state == State.Disconnected) return;
		if (room != null) Exit();
		state = State.Disconnected;
		Engine.NextFrame(() => Callback("OnDisconnectedFromPhoton"));
	}

	public static Object Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (room == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room.");
			return null;
		}
		if (!prefabs.ContainsKey(prefabName))
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder.");
			return null;
		}
		GameObject go = (GameObject)Object.Instantiate(prefabs[prefabName], position, rotation);
		foreach (PhotonView view in go.transform.GetComponentsInChildren<PhotonView>()) view.isMine = true;
		networked.Add(go);
		return go;
	}

	public static void Destroy(GameObject go)
	{
		if (go.GetComponent<PhotonView>() == null)
		{
			Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + go.name);
			return;
		}
		networked.Remove(go);
		Object.Destroy(go);
	}

	// No RPC is ever buffered by this server, so there is nothing to remove once connected.
	public static void RemoveRPCs() { CanUseNetwork(); }
	public static void RemoveRPCs(PhotonView targetPhotonView) { CanUseNetwork(); }
	public static void RemoveAllBufferedMessages() { CanUseNetwork(); }

	static void CanUseNetwork()
	{
		if (!connected) Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!");
	}

	// For the host: the network going off while connected does the same as Disconnect.
	public static void SetNetwork(bool on)
	{
		networkOn = on;
		if (!on) Disconnect();
	}

	// For the host: another player's room appears on the server you are connected to.
	public static void AddRoom(string roomName, int players, int maxPlayers)
	{
		if (!connected)
		{
			Debug.LogError("not connected to a server");
			return;
		}
		Room made = new Room { name = roomName, maxPlayers = maxPlayers };
		for (int i = 0; i < players; i++) made.others.Add("Player" + (i + 1));
		Rooms().Add(made);
		if (room == null) Engine.NextFrame(() => Callback("OnReceivedRoomListUpdate"));
	}

	// For the host: another player joins your room, and their avatar appears.
	public static void AddPlayer(string name)
	{
		if (room == null)
		{
			Debug.LogError("not in a room");
			return;
		}
		room.others.Add(name);
		GameObject avatar = (GameObject)Object.Instantiate(prefabs["NetworkPlayer"]);
		avatar.name = name;
		avatar.tag = "Remote";
		networked.Add(avatar);
		PhotonPlayer player = new PhotonPlayer(name);
		Engine.NextFrame(() => Callback("OnPhotonPlayerConnected", player));
	}
}
