/*
 * Runs the multiplayer lobby and match flow on Photon. While connectingToRoom is set and the
 * client is offline, Update calls Connect on a timer. Photon callbacks switch between the NGUI
 * lobby camera and the game camera, and a coroutine rebuilds the grid of room buttons from the
 * server's room list. The got... handlers join or create rooms and store quality, max-player and
 * freeze choices. On joining, a networked player is spawned at a random spawn point; leaving goes
 * through MUI_backRooms. The shared connectingToRoom and leavingRoom flags gate reconnection and
 * spawning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;



public class BBGameControl : Photon.MonoBehaviour 
{	
	public GameObject onConnectioFail;
	public GameObject cameraNGUI;
	public GameObject cameraGame;
	/// <summary>
	/// Cached room list, refreshed in Start, Update, OnJoinedLobby, gotCreateRoomButton and on
	/// unfreezing; the list coroutine reads PhotonNetwork.GetRoomList directly instead.
	/// </summary>
	RoomInfo[] allRooms;
	/// <summary>
	/// While true and offline, Update keeps calling Connect; most Photon callbacks clear it, and
	/// Start, OnApplicationPause and room-button clicks set it.
	/// </summary>
	public bool connectingToRoom;
	/// <summary>
	/// Only printed in logs here; nothing in this class assigns it.
	/// </summary>
	public int numOfPRoomlayers;
	
	public UIInput _roomNameInput;
	public UIInput _playerNameInput;
    public string newRoomName;
    public string playerName;

    public GameObject _GridRoot;
    public GameObject _itemRoomButton;
    public GameObject _itemRoomButtonNORooms;
    /// <summary>
    /// While true, OnReceivedRoomListUpdate leaves the room grid untouched; toggled by
    /// gotFreezeRoomUpdateButton.
    /// </summary>
    public bool isRoomUpdateFreezed;
    public UILabel roomFreezeLabel;

    public UILabel labelInfoMessages;
    public GameObject _leaveRoomGUI;
    public GameObject UIRootHUDText;
	/// <summary>
	/// Spawn points; SpawnPlayer picks Random.Range(0, Count), so with 4 points the index is 0 to
	/// 3; die always uses index 0, so the list must not be empty.
	/// </summary>
	public List<Transform> SPoints;
	
	public GameObject _radar;

    public GameObject directionalLightTutto;
    public GameObject directionalLightSoloTUK;
    public GameObject alberi_1;
    public GameObject alberi_2;
    public bool isGooglePlay;
    public bool isAmazon;
    /// <summary>
    /// The local networked avatar; SpawnPlayer destroys the previous one before instantiating a new
    /// one.
    /// </summary>
    GameObject Player;

    public Camera _MUICamera;

    /// <summary>
    /// Found by tag in Start, which needs an object tagged EnableHelper; switched on when a room is
    /// joined.
    /// </summary>
    GameObject enableHelper;
    public MultiplayerChat _chat;

    /// <summary>
    /// Set by Tab or BBsetPause and cleared in OnJoinedRoom; while set, SpawnPlayer returns without
    /// spawning.
    /// </summary>
    bool leavingRoom = false;
    // Time of the next connection attempt.
    float timer = 0;

    public GameObject startInfoGuiTextALONE;
    public GameObject startInfoGuiTextMOBILE;
    public bool useTestRoom;
    public bool isTesting;

    /// <summary>
    /// Stores startingScene under levelToLoad before loading sceneLoading, the same hand-off
    /// MUI_backRooms uses for the master client.
    /// </summary>
    void gotOthersGame()
    {
        PhotonNetwork.Disconnect();
        PlayerPrefs.SetString("levelToLoad", "startingScene");
        Application.LoadLevel("sceneLoading");

    }

    /// <summary>
    /// Prepended to the player name when joining or creating a room; Start replaces it per
    /// platform, and any platform not listed keeps "[?]".
    /// </summary>
    string prefix = "[?]";
    /// <summary>
    /// Passed to CreateRoom as the player limit; gotMaxPlayerRoomSelection overwrites it.
    /// </summary>
    public int maxPlayerNumber = 4;
    /// <summary>
    /// Picks which app id Update connects with; a value outside 0 to 3 makes no Connect call, yet
    /// the timer still advances and selectedMAP is still saved.
    /// </summary>
    public int mapNumber = 1;
    /// <summary>
    /// Resource name given to PhotonNetwork.Instantiate in SpawnPlayer.
    /// </summary>
    public string netWorkPlayerPrefabName = "NetworkPlayer";

    void Awake()
    {

    }
	// Use this for initialization
	void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            prefix = "[AND]";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            prefix = "[IOS]";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            prefix = "[DEV]";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            prefix = "[MAC]";
        }
        else if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            prefix = "[LNX]";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            prefix = "[WIN]";
        }
        else if (Application.platform == RuntimePlatform.BlackBerryPlayer)
        {
            prefix = "[BB]";
        }
        // Lobby quality level; OnJoinedRoom switches to the saved qualityLevel and OnLeftRoom
        // restores 3.
        QualitySettings.SetQualityLevel(3);
        enableHelper = GameObject.FindWithTag("EnableHelper").gameObject;

        // Inspector fields left null are looked up by scene object name; UIRootHUDText and
        // onConnectioFail tolerate a missing object, but the GetComponent lookups below throw if
        // theirs is absent.
        if (UIRootHUDText == null)
        {
           UIRootHUDText = GameObject.Find("UIRootHUDText");
        }
        if (UIRootHUDText != null)
        {
            UIRootHUDText.SetActive(false);
        }


        if (onConnectioFail == null)
        {
            onConnectioFail = GameObject.Find("_failedToConnect");
        }
        if (onConnectioFail != null)
        {
            onConnectioFail.SetActive(false);
        }
        if (_roomNameInput == null)
        {
            _roomNameInput = (UIInput)GameObject.Find("BBInput_RoomName").GetComponent<UIInput>();
        }
        if (_playerNameInput == null)
        {
            _playerNameInput = (UIInput)GameObject.Find("BBInput_PlayerName").GetComponent<UIInput>();
        }
        if (roomFreezeLabel == null)
        {
            roomFreezeLabel = (UILabel)GameObject.Find("UILabelFreezeUpdate").GetComponent<UILabel>();
        }
        if (_GridRoot == null)
        {
            _GridRoot = GameObject.Find("UIGridRoomsItems");
        }
        if (cameraNGUI == null)
        {
            cameraNGUI = GameObject.Find("CameraNGUI");
        }
        if (labelInfoMessages == null)
        {
            labelInfoMessages = (UILabel)GameObject.Find("UILabelMessage").GetComponent<UILabel>();
        }
        if (_chat == null)
        {
            _chat = (MultiplayerChat)this.gameObject.GetComponent<MultiplayerChat>();
        }
        // Chat stays off until SpawnPlayer completes a spawn.
        _chat.enabled = false;
        // Lets Update begin connecting on the first frame.
        connectingToRoom = true;
        allRooms = PhotonNetwork.GetRoomList();
        
        
    }
	// Update is called once per frame
	void Update ()
    {

        // Tab has the same effect as BBsetPause: it blocks respawning and, inside a room, leaves
        // through MUI_backRooms.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            leavingRoom = true;
            Debug.Log("Input.GetKeyDown(KeyCode.Tab)");
            if (PhotonNetwork.room != null)
            {
               
                Screen.lockCursor = false;
                MUI_backRooms("Loading...");

            }
       }
		// Returning here also skips the allRooms refresh at the end, so the cache only updates
		// while connectingToRoom is set.
		if(!connectingToRoom)
		{
			return;
		}
		
		// timer is kept across frames, so while disconnected Connect is attempted once every
		// reconnect_dt seconds. Example: at Time.time 10 with timer far behind, timer becomes
		// 10 - deltaTime, the loop body runs once, timer grows by 3 and the loop ends.
		float reconnect_dt = 3.0f;
		
        
		if(!PhotonNetwork.connected)
		{
			if ((Time.time - reconnect_dt) > timer ) 
			{
                timer = Time.time - Time.deltaTime;
			}
            // When the last attempt was under reconnect_dt seconds ago, timer is still ahead of
            // Time.time and no Connect call is made this frame.
            while (timer < Time.time)
            {
				// Connect 
                if (!useTestRoom)
                {
                    // GetInt yields 0 when serverRegion was never saved, so the default host is
                    // used; 1, 2 and 3 pick regional hosts, and any other value makes no call.
                    int sr = PlayerPrefs.GetInt("serverRegion");
                    if (sr == 1)
                    {
                        if (mapNumber == 1)
                        {
                            PhotonNetwork.Connect("app-us.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_1", "v5.4");
						}
                        else if (mapNumber == 2)
                        {
                            PhotonNetwork.Connect("app-us.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_2", "v5.4");
						}
                        else if (mapNumber == 3)
                        {
                            PhotonNetwork.Connect("app-us.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_3", "v5.4");
						}
                        else if (mapNumber == 0)
                        {
                            PhotonNetwork.Connect("app-us.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_0", "v5.4");
						}
                    }
                    else if (sr == 2)
                    {
						if (mapNumber == 1)
						{
							PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_1", "v5.4");
						}
						else if (mapNumber == 2)
						{
							PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_2", "v5.4");
						}
						else if (mapNumber == 3)
						{
							PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_3", "v5.4");
						}
						else if (mapNumber == 0)
						{
							PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_0", "v5.4");
						}
                    }
                    else if (sr == 3)
                    {
                        if (mapNumber == 1)
                        {
							PhotonNetwork.Connect("app-asia.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_1", "v5.4");
						}
                        else if (mapNumber == 2)
                        {
							PhotonNetwork.Connect("app-asia.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_2", "v5.4");
						}
                        else if (mapNumber == 3)
                        {
                            PhotonNetwork.Connect("app-asia.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_3", "v5.4");
						}
                        else if (mapNumber == 0)
                        {
                            PhotonNetwork.Connect("app-asia.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_0", "v5.4");
						}
                    }
                    else if (sr == 0)
                    {
                        if (mapNumber == 1)
                        {
							PhotonNetwork.Connect("app.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_1", "v5.4");
						}
                        else if (mapNumber == 2)
                        {
							PhotonNetwork.Connect("app.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_2", "v5.4");
						}
                        else if (mapNumber == 3)
                        {
							PhotonNetwork.Connect("app.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_3", "v5.4");
						}
                        else if (mapNumber == 0)
                        {
							PhotonNetwork.Connect("app.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_MAP_0", "v5.4");
						}
                    }

                }
                else//TEST Line
                {
                    // The test connection ignores both the region and the map number.
                    PhotonNetwork.Connect("app-eu.exitgamescloud.com", 5055, "YOUR_PHOTON_APP_ID_TEST", "v5.4");
                }
                // Saved on every loop pass, including when no Connect branch matched.
                PlayerPrefs.SetInt("selectedMAP", mapNumber);
                timer += reconnect_dt;
            }
		}
		
		if(PhotonNetwork.connected)
		{
			// Reached only while connectingToRoom is still set after connecting, because of the
			// early return above.
			allRooms = PhotonNetwork.GetRoomList();
		}
	
	}

	void OnJoinedRoom()
	{
        leavingRoom = false;
        // qualityLevel reads as 0 if no choice was ever stored by gotQualitySelection.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualityLevel"));
        Debug.Log("QUALITY : "+QualitySettings.GetQualityLevel().ToString());
		print("players : "+numOfPRoomlayers);
		print("Joined room: "+PhotonNetwork.room.name);
		// Clearing the flag stops Update from reconnecting and from refreshing allRooms.
		connectingToRoom = false;
		
		// Lobby room buttons are removed so they do not remain under the game view.
		GameObject[] items = GameObject.FindGameObjectsWithTag("roomButton");
        foreach (GameObject _go in items)
        {
            Destroy(_go);
        }
		
		
		
		foreach(PhotonPlayer player in PhotonNetwork.playerList)
		{
            Debug.Log("player list : " + player.name + " ping : "+PhotonNetwork.GetPing().ToString());
		}
		
        // Swaps the lobby camera for the game camera; OnLeftRoom reverses this.
        cameraNGUI.SetActive(false);
        if (cameraGame != null)
        {
            cameraGame.SetActive(true);
        }
        Debug.Log("********** PLAYER NAME PhotonNetwork.playerName : " + (PhotonNetwork.playerName));
       
        int spointNumber = UnityEngine.Random.Range(0, SPoints.Count);
        enableHelper.SetActive(true);
        _MUICamera.enabled = true;
        
        // SpawnPlayer does nothing if a leave started before the join completed.
        SpawnPlayer();

        AdMobAndroid.hideBanner(false);
        
    }
	
	void SpawnPlayer()
	{
        if (leavingRoom) {  return;}
		// Unity's bool conversion is false for a destroyed object, so only a live avatar is
		// destroyed.
		if((bool)Player){Destroy(Player);}
		int spointNumber = UnityEngine.Random.Range(0, SPoints.Count);
        // Group 0 is the default network group.
        Player = (GameObject)PhotonNetwork.Instantiate (netWorkPlayerPrefabName, SPoints[spointNumber].position, SPoints[spointNumber].rotation, 0);
        Debug.Log("[BBGameControl][SpawnPlayer] player name : " + (Player != null ? Player.name : "null"));
        if (Player != null)
		{
            Debug.Log("[BBGameControl][SpawnPlayer][Player != null] player name : " + Player.name);
            Player.name = PhotonNetwork.playerName;
            Debug.Log("[BBGameControl][SpawnPlayer][Player != null] player name : " + Player.name);
		}
		else
		{
			// A failed instantiate is handled like a lost connection: reconnecting stops and the
			// failure panel replaces the lobby camera.
			connectingToRoom = false;
			cameraNGUI.SetActive(false);
		    onConnectioFail.SetActive(true);
            Debug.Log("[BBGameControl][SpawnPlayer][**********Player = null***********] player name : null");
            return;
		}
		
		// The avatar was just renamed to PhotonNetwork.playerName, so this matches only when that
		// name is the literal clone name; it is then treated as a failed spawn.
		if(Player.name == "NetworkPlayer(Clone)")
		{
            Debug.Log("[BBGameControl][SpawnPlayer] player name = ***********NetworkPlayer(Clone)************ : " + Player.name);
			connectingToRoom = false;
			cameraNGUI.SetActive(false);
		    onConnectioFail.SetActive(true);
			return;
		}

        // The cursor is locked for play; Tab and BBsetPause unlock it before leaving.
        Screen.lockCursor = true;
		if(startInfoGuiTextMOBILE != null)
		{
			startInfoGuiTextMOBILE.SetActive(true);
		}
		_chat.enabled = true;
		// Any radar left from an earlier spawn is removed, so respawning does not duplicate it.
		GameObject fromInstance = GameObject.Find("BBRadar(Clone)");

		if (fromInstance != null)
		{
			// we have one
			Destroy(fromInstance);
		}
        // activateRadar of 0, also the value when the key is unset, means the radar is shown.
        if ((PlayerPrefs.GetInt("activateRadar") == 0) && _radar != null)
        {
            Instantiate(_radar);
        }
	}
	
	/// <summary>
	/// Hides the leave-room panel, refreshes the cache and starts the room grid rebuild.
	/// </summary>
	void OnJoinedLobby()
	{
		allRooms = PhotonNetwork.GetRoomList();

		if(_leaveRoomGUI!= null)
		{
			_leaveRoomGUI.SetActive(false);
		}
		print("Joined master server");
		Debug.Log("[OnJoinedLobby]Rooms Num : "+PhotonNetwork.GetRoomList().Length);
		StartCoroutine("OnReceivedRoomListUpdate");

		labelInfoMessages.text = "Joined Server Wait for Rooms...";
	}
	
	/// <summary>
	/// Restores the lobby state: no skybox, quality 3, lobby camera on, game camera off, radar
	/// removed.
	/// </summary>
	void OnLeftRoom()
	{
        RenderSettings.skybox = null;
        QualitySettings.SetQualityLevel(3);
		_MUICamera.enabled = false;
        // Keeps Update from reconnecting while the player browses the lobby.
        connectingToRoom = false;
        cameraNGUI.SetActive(true);
        if (cameraGame != null)
        {
            cameraGame.SetActive(false);
        }

		GameObject fromInstance = GameObject.Find("BBRadar(Clone)");

		if (fromInstance != null)
		{
			// we have one
			Destroy(fromInstance);
		}
	}
	
	/// <summary>
	/// Clearing the flag leaves the client connected but stops the reconnect loop; the label
	/// reports the room as full.
	/// </summary>
	void OnPhotonJoinRoomFailed()
	{
		print("Failed on connecting to room");
		labelInfoMessages.text = "Failed on connecting to room FULL...";
		connectingToRoom = false;
	}
	
	/// <summary>
	/// Same handling as a failed join, with a message blaming a duplicate room name.
	/// </summary>
	void OnPhotonCreateRoomFailed()
	{
		print("Failed on creating room");
		labelInfoMessages.text = "Failed on creating room Name exists";
		connectingToRoom = false;
	}

    void OnPhotonPlayerConnected()
    {
        print("Player connected");
        print("players : "+numOfPRoomlayers);
    }
	
	/// <summary>
	/// A room still held from before is left, and the connect loop stops now that the link is up.
	/// </summary>
	void OnConnectedToPhoton()
	{
		if (PhotonNetwork.room != null) {
			PhotonNetwork.LeaveRoom ();
		}
		connectingToRoom = false;
		Debug.Log("[OnConnectedToPhoton]Rooms Num : "+PhotonNetwork.GetRoomList().Length);
	}
	
	/// <summary>
	/// Reconnection stops and the failure panel is shown instead of the lobby camera.
	/// </summary>
	void OnFailedToConnectToPhoton()
	{
        Debug.LogWarning("OnFailedToConnectToPhoton ************ OnConnectionFail  ***************");
        connectingToRoom = false;
		cameraNGUI.SetActive(false);
		onConnectioFail.SetActive(true);

	}
    /// <summary>
    /// Both branches set connectingToRoom; pausing also disconnects, so on resume Update connects
    /// again unless a later callback clears the flag.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("+++++++++++++++++++++++++++++ OnApplicationPause *****************  pauseStatus : " + pauseStatus);
        if (pauseStatus)
        {
            PhotonNetwork.Disconnect();
            this.connectingToRoom = true;
        }
        else
        {
            this.connectingToRoom = true;
        }
    }
	/// <summary>
	/// A dropped connection ends the same way as a failed connect, with the failure panel and no
	/// automatic retry.
	/// </summary>
	void OnDisconnectedFromPhoton()
	{

        RenderSettings.skybox = null;
		connectingToRoom = false;
        cameraNGUI.SetActive(false);
		onConnectioFail.SetActive(true);
	}
	
	/// <summary>
	/// Started by name from OnJoinedLobby and gotFreezeRoomUpdateButton; StartCoroutine(string)
	/// needs the method name to match exactly.
	/// </summary>
	IEnumerator OnReceivedRoomListUpdate()
	{
		if(isRoomUpdateFreezed)
		{
			yield return false;
            Debug.Log("*************  freezed ******************");
		}
		else
		{
			// Default names are filled in only when no saved name exists under these keys; the
			// keys are not written here.
			if(PlayerPrefs.HasKey("NGUIRoomName"))
			{				
			}
			else
			{
			    // Range with int bounds excludes the upper one, so the suffix is 111 to 998.
			    newRoomName = "Room Name " + UnityEngine.Random.Range(111,999);
                this._roomNameInput.text = newRoomName;
			}
			if(PlayerPrefs.HasKey("NGUIplayerName"))
			{
			}
			else
			{
                playerName = "Player " + UnityEngine.Random.Range(111, 999);
                this._playerNameInput.text = playerName;
			}

			// Destroy takes effect only at the end of the frame, so the wait below ensures the
			// GameObject.Find checks no longer see the old buttons.
			GameObject[] _items = GameObject.FindGameObjectsWithTag("roomButton");
			
			foreach(GameObject itGO in _items){Destroy(itGO);}
			
			yield return new WaitForEndOfFrame();
			// Test mode fills the grid with 100 dummy buttons to check scrolling and layout.
			if(isTesting)
			{
				for(int i = 0;i < 100;i ++)
				{
					GameObject item = NGUITools.AddChild(_GridRoot, _itemRoomButton);
					item.name = "InventoryItem" + i;
					item.transform.FindChild("UILabelRoomName").GetComponent<UILabel>().text = "sopra rrrr rrrrr";
                    item.transform.FindChild("UILabelPlayersNum").GetComponent<UILabel>().text = "sotto";
				}
				_GridRoot.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				int _rNum = PhotonNetwork.GetRoomList().Length;
				Debug.Log("------------->> numOfRooms : "+_rNum);
				labelInfoMessages.text = "Opened Games : "+_rNum;
                
				if(_rNum > 0)
				{
					foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
                    {
						// Each button is named after its room, so an existing one is not
						// duplicated and gotClicFromRoomButton can join by the button's name.
						GameObject goTMP = GameObject.Find (roomInfo.name);
						if (goTMP == null)
						{
							GameObject item = NGUITools.AddChild(_GridRoot, _itemRoomButton);
							item.name = roomInfo.name;
							item.transform.FindChild("UILabelRoomName").GetComponent<UILabel>().text = roomInfo.name;
                            // Shows occupancy as count over limit, e.g. 2 players in a 4-player
                            // room gives "2/4".
                            item.transform.FindChild("UILabelPlayersNum").GetComponent<UILabel>().text = roomInfo.playerCount + "/" + roomInfo.maxPlayers;
						}
					}
				}
				else
				{
					// With no rooms, a single placeholder button is shown, kept unique by its
					// fixed name.
					GameObject goTMP = GameObject.Find ("noRoomsItem");
					if (goTMP == null)
					{
						GameObject item = NGUITools.AddChild(_GridRoot, _itemRoomButtonNORooms);
						item.name = "noRoomsItem";
						
					}
				}
				
				// Reposition lays out the newly added children of the grid.
				_GridRoot.GetComponent<UIGrid>().Reposition();
			}
		}
	}
	/// <summary>
	/// Logs the clicked object and does nothing else.
	/// </summary>
	public void gotPlayButtonClick(GameObject _go)
	{
		Debug.Log("gotPlayButtonClick _go : "+_go);
    }
  
	
	/// <summary>
	/// Joins the room named by the clicked button; playerName is set in the same frame, and the
	/// flag restarts the reconnect loop if the link drops.
	/// </summary>
	void gotClicFromRoomButton(GameObject _go)
	{
        labelInfoMessages.text = "[99FF66]Loading Game Please Wait...";
		PhotonNetwork.JoinRoom(_go.name);
		PhotonNetwork.playerName = prefix+_playerNameInput.text;
        Debug.Log("[BBGameControl][gotClicFromRoomButton] PhotonNetwork.playerName : " + PhotonNetwork.playerName + " _go.name : " + _go.name);
        connectingToRoom = true;
    }
	
	void gotCreateRoomButton(GameObject _go)
	{
        labelInfoMessages.text = "[99FF66]Loading Game Please Wait...";
		Debug.Log("[BBGameControl][gotCreateRoomButton] _go : "+_go.name);
        // Uses the input's label text as the room name and maxPlayerNumber as its limit; the
        // duplicate-name case comes back through OnPhotonCreateRoomFailed.
        PhotonNetwork.CreateRoom(_roomNameInput.label.text, true, true, maxPlayerNumber);
		PhotonNetwork.playerName = prefix+_playerNameInput.text;
        allRooms = PhotonNetwork.GetRoomList();
	}
	
	/// <summary>
	/// Matches option strings including their NGUI colour tags; unmatched text stores 0. For
	/// example "[FF0066]Good" stores 3, which takes effect on the next OnJoinedRoom.
	/// </summary>
	void gotQualitySelection(string _selected)
	{
        int qlbn = 0;
        if (_selected == "[99FF66]Faster")
        {
            qlbn = 0;
        }
        else if(_selected == "Fast")
        {
            qlbn = 1;
        }
        else if (_selected == "[FF6633]Simple")
        {
            qlbn = 2;
        }
        else if (_selected == "[FF0066]Good")
        {
            qlbn = 3;
        }
        Debug.Log("gotQualitySelection : " + _selected + "  " + qlbn);
        PlayerPrefs.SetInt("qualityLevel", qlbn);
	}
    /// <summary>
    /// Matches colour-tagged option strings: "[FF6633]5" gives 5, while unmatched text sets a limit
    /// of 0.
    /// </summary>
    void gotMaxPlayerRoomSelection(string _selected)
    {
        int mppn = 0;
        if (_selected == "[99FF66]3")
        {
            mppn = 3;
        }
        else if (_selected == "4")
        {
            mppn = 4;
        }
        else if (_selected == "[FF6633]5")
        {
            mppn = 5;
        }
        else if (_selected == "[FF0066]6")
        {
            mppn = 6;
        }
        maxPlayerNumber = mppn;
        Debug.Log("gotMaxPlayerRoomSelection : " + _selected + "  " + mppn); 
    }
	
	/// <summary>
	/// Freezing only flips the flag; unfreezing also refreshes the cache and rebuilds the grid at
	/// once.
	/// </summary>
	void gotFreezeRoomUpdateButton(GameObject go)
	{
		if(!isRoomUpdateFreezed)
		{
			isRoomUpdateFreezed = true;
		}
		else
		{
			isRoomUpdateFreezed = false;
			allRooms = PhotonNetwork.GetRoomList();
			StartCoroutine("OnReceivedRoomListUpdate");
		}
	}

	/// <summary>
	/// The master client clears its buffered messages and RPCs, disconnects and reloads via the
	/// loading scene; any other client shows the leave panel with infoLabel and leaves only the
	/// room.
	/// </summary>
	void MUI_backRooms(string infoLabel)
	{
        Debug.Log("MUI_backRooms masterClient : " + PhotonNetwork.isMasterClient);
        if (PhotonNetwork.isMasterClient)
        {
            if (PhotonNetwork.connected)
            {
                PhotonNetwork.RemoveAllBufferedMessages();
                PhotonNetwork.RemoveRPCs();
                PhotonNetwork.Disconnect();

                PlayerPrefs.SetString("levelToLoad", "startingScene");
                Application.LoadLevel("sceneLoading");
            }
        }
        else
        {
            // Needs _leaveRoomGUI to be set and to carry a BBLeaveRoomGUI component.
            _leaveRoomGUI.GetComponent<BBLeaveRoomGUI>()._label = infoLabel;
            _leaveRoomGUI.SetActive(true);
            if (PhotonNetwork.connected)
            {
                PhotonNetwork.RemoveAllBufferedMessages();
                PhotonNetwork.RemoveRPCs();
                PhotonNetwork.LeaveRoom();
            }
        }
	}
	
	/// <summary>
	/// Clears the RPCs of each PhotonView under go that this client owns, then spawns a
	/// TucTucPrefab at the first spawn point named after the local player.
	/// </summary>
	void die(GameObject go)
	{
        
        print("We got killed in DIE_______________>>>");
		PhotonView[] _phs = go.transform.GetComponentsInChildren<PhotonView>();
		
		foreach(PhotonView p in _phs)
		{
            try
            {
                if (p != null && p.isMine)
                {
                    PhotonNetwork.RemoveRPCs(p);
                }
            }
            catch
            {
                // A failure while clearing one view is logged so the rest are still processed.
                print("ERROR We got killed CATCH P = " + p.name);
            } 
		}


        GameObject _hoveDead = PhotonNetwork.Instantiate("TucTucPrefab", SPoints[0].position, Quaternion.identity, 0) as GameObject;
        _hoveDead.name = PhotonNetwork.playerName;
        // setPlayerName is optional on the spawned object, since no receiver is required.
        _hoveDead.SendMessage("setPlayerName", PhotonNetwork.playerName, SendMessageOptions.DontRequireReceiver);
	}



    /// <summary>
    /// Same leave path as pressing Tab, callable by message from other objects.
    /// </summary>
    void BBsetPause()
    {
        leavingRoom = true;
        Debug.Log("Input.GetKeyDown(KeyCode.Tab)");
        if (PhotonNetwork.room != null)
        {

            Screen.lockCursor = false;
            MUI_backRooms("Loading...");

        }
    }
}
