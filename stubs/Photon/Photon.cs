// Stand-in for Photon PUN's classes the scripts use: the networked behaviour, its view, rooms and
// players. The cloud itself is the in-process server in PhotonNetwork.cs.
using System.Collections.Generic;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour { }
}

public class PhotonView : Photon.MonoBehaviour
{
	public bool isMine;
}

public class PhotonPlayer
{
	public string name;

	public PhotonPlayer(string name) { this.name = name; }
}

public class RoomInfo
{
	public string name;
	public int maxPlayers;
	public bool open = true, visible = true;
	internal List<string> others = new List<string>();
	internal bool joined;

	public int playerCount { get { return others.Count + (joined ? 1 : 0); } }
}

public class Room : RoomInfo { }
