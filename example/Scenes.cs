// The scenes, built as the Unity editor would have saved them: each object the scripts look up by
// name or tag, and what their inspector fields need.
using System.Collections.Generic;
using UnityEngine;

public partial class Host
{
	/// <summary>
	/// Every scene object is made here: tag set, active state applied, and optionally parented so
	/// Transform.FindChild can reach it by name.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.SetActive(active);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the same object so the label can be fetched in one chained call.
	/// </summary>
	static GameObject WithLabel(GameObject go)
	{
		go.AddComponent<UILabel>();
		return go;
	}

	// The prefabs of the Resources folder, instantiated over the network.
	static void BuildResources()
	{
		// Two prefabs tagged Player, each with a PhotonView and a collider;
		// PhotonNetwork.Instantiate copies them by name, and the host's player command copies
		// NetworkPlayer for remote avatars.
		foreach (string name in new[] { "NetworkPlayer", "TucTucPrefab" })
		{
			GameObject player = New(name, null, true, "Player");
			player.AddComponent<PhotonView>();
			player.AddComponent<BoxCollider>();
			// MakePrefab removes the object from the scene list, so Engine.Load never destroys it
			// and the prefab outlives scene changes.
			PhotonNetwork.prefabs[name] = Engine.MakePrefab(player);
		}
	}

	/// <summary>
	/// The menu scene: a Menu object carrying the menu scripts, with every inspector reference they
	/// read filled in.
	/// </summary>
	static void BuildMenu()
	{
		GameObject menu = New("Menu");
		BBStartGame start = menu.AddComponent<BBStartGame>();
		start.LINUX = true;
		start.tiltFactorOpition = New("TiltOption");
		start.devicesLabel = New("DevicesLabel");
		BBGPlayGameControl gplay = menu.AddComponent<BBGPlayGameControl>();
		gplay.labedLoggedGPlay = New("LabelLoggedGPlay", null, false);
		gplay.mainUI = New("MainUI");
		gplay.mainUI.AddComponent<UICamera>();
		// Five grey labels, LabelGrado1 to LabelGrado5 with texts Grado 1 to Grado 5, stored at
		// indexes 0 to 4.
		gplay.labelGrado = new UILabel[5];
		for (int i = 0; i < 5; i++)
		{
			gplay.labelGrado[i] = WithLabel(New("LabelGrado" + (i + 1))).GetComponent<UILabel>();
			gplay.labelGrado[i].text = "Grado " + (i + 1);
			gplay.labelGrado[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
		}
		menu.AddComponent<checkAudio>();
		// These buttons are bare objects; only their names exist in the scene.
		foreach (string button in new[] { "Button-MAP-1", "Button-MAP-2", "Button-MAP-3", "Button-OtherGame", "Button-LastGame", "Button - Quit" }) New(button);

		GameObject web = New("WebMessage");
		destroyObjAfterSec message = web.AddComponent<destroyObjAfterSec>();
		message.GetHighscoreUrl = "http://127.0.0.1:8765/getMessageAlert.php";
		message.GetPlayersRoomNumUrl = "http://127.0.0.1:8765/getPlayersNum.php";
		message.webMesssage = New("WebMessageText", web);
		// The GUIText lives on the WebMessageText child, and the script is given both the child
		// and its GUIText.
		message.webMessageGuiText = message.webMesssage.AddComponent<GUIText>();
	}

	/// <summary>
	/// All three map scenes share this builder; mapNumber, 1 to 3 from the constructor's
	/// registrations, is the only difference.
	/// </summary>
	static void BuildMap(int mapNumber)
	{
		GameObject control = New("GameControl");
		BBGameControl game = control.AddComponent<BBGameControl>();
		control.AddComponent<MultiplayerChat>();
		game.mapNumber = mapNumber;
		game.SPoints = new List<Transform> { New("SpawnPoint1").transform, New("SpawnPoint2").transform };
		game.SPoints[1].position = new Vector3(20, 0, 20);

		GameObject roomButton = New("ItemRoomButton", null, true, "roomButton");
		WithLabel(New("UILabelRoomName", roomButton));
		WithLabel(New("UILabelPlayersNum", roomButton));
		// MakePrefab recurses into children, so both room-button labels leave the scene with their
		// parent and return only in copies.
		game._itemRoomButton = Engine.MakePrefab(roomButton);
		game._itemRoomButtonNORooms = Engine.MakePrefab(New("ItemNoRooms", null, true, "roomButton"));
		game._radar = Engine.MakePrefab(New("BBRadar"));

		// Built inactive, like the game camera and failure screen below; the host's Find can still
		// reach them by name, though an active namesake wins.
		game._leaveRoomGUI = New("LeaveRoomGUI", null, false);
		game._leaveRoomGUI.AddComponent<BBLeaveRoomGUI>();
		game.cameraGame = New("GameCamera", null, false);
		game.cameraGame.AddComponent<Camera>().far = 300;
		game.cameraGame.AddComponent<BBSetCamera>();
		GameObject muiCamera = New("MUI_Camera");
		game._MUICamera = muiCamera.AddComponent<Camera>();
		game._MUICamera.enabled = false;
		game.onConnectioFail = New("_failedToConnect", null, false);
		game.onConnectioFail.AddComponent<reloadLevel>()._guiText = New("FailedText", game.onConnectioFail);
		// FailedText was parented just above, so FindChild finds it under _failedToConnect and
		// gives it a GUIText reading Failed to connect.
		game.onConnectioFail.transform.FindChild("FailedText").gameObject.AddComponent<GUIText>().text = "Failed to connect";

		New("EnableHelper", null, true, "EnableHelper");
		New("UIRootHUDText");
		foreach (string name in new[] { "BBInput_RoomName", "BBInput_PlayerName" })
		{
			GameObject input = New(name);
			// Each input gets a child label wired as its label, so text set by the host's type
			// command also shows on that label.
			input.AddComponent<UIInput>().label = WithLabel(New(name + "Label", input)).GetComponent<UILabel>();
		}
		WithLabel(New("UILabelFreezeUpdate"));
		New("UIGridRoomsItems").AddComponent<UIGrid>();
		New("CameraNGUI");
		WithLabel(New("UILabelMessage"));

		// The touch controls, in camera space.
		Dictionary<string, getMUIEvents.MUICommand> commands = new Dictionary<string, getMUIEvents.MUICommand>
		{
			{ "MUI_Jump", getMUIEvents.MUICommand.jump }, { "MUI_Shoot", getMUIEvents.MUICommand.shoot },
			{ "MUI_ChangeWeapon", getMUIEvents.MUICommand.changeWeapon }, { "MUI_Joystick", getMUIEvents.MUICommand.moveJoystick },
			{ "MUI_CameraLeft", getMUIEvents.MUICommand.camera_RotateLeft }, { "MUI_CameraUp", getMUIEvents.MUICommand.camera_RotateUp },
		};
		// x is raised before each use, so the six buttons sit at x = -3.5, -2, -0.5, 1, 2.5 and 4,
		// all at y = -2.5, in the dictionary's enumeration order.
		float x = -5;
		foreach (KeyValuePair<string, getMUIEvents.MUICommand> command in commands)
		{
			GameObject button = New(command.Key, muiCamera);
			button.transform.position = new Vector3(x += 1.5f, -2.5f, 0);
			button.AddComponent<MeshRenderer>();
			button.AddComponent<BoxCollider>();
			button.AddComponent<getMUIEvents>()._MUICommand = command.Value;
		}

		platformControl platform = New("Platform").AddComponent<platformControl>();
		platform.isStandAlone = true;
		platform.MUICamera = game._MUICamera;
		// GameObject.Find can only succeed because the MUI buttons were created in the loop above;
		// platformControl gets the shoot and change-weapon buttons' renderer and collider.
		platform.MR_MUIButtonsShoot = GameObject.Find("MUI_Shoot").GetComponent<MeshRenderer>();
		platform.BC_MUIButtonsShoot = GameObject.Find("MUI_Shoot").GetComponent<BoxCollider>();
		platform.MR_MUIButtonsChangeWeapon = GameObject.Find("MUI_ChangeWeapon").GetComponent<MeshRenderer>();
		platform.BC_MUIButtonsChangeWeapon = GameObject.Find("MUI_ChangeWeapon").GetComponent<BoxCollider>();
		platform.mobileSky = New("MobileSky", null, false);
		platform.dust = New("Dust", null, false);

		activateBOT bots = New("BOTSpawner").AddComponent<activateBOT>();
		GameObject bot = New("BOTAi");
		// Explosion becomes a prefab first and is referenced by the bot's damage controller; the
		// bot itself then becomes the prefab the spawner copies.
		bot.AddComponent<BOTAiDamageController>().explosion = Engine.MakePrefab(New("Explosion"));
		bots.newBOT = Engine.MakePrefab(bot);
		bots.AI = New("AI");

		GameObject water = New("Water");
		water.AddComponent<BoxCollider>();
		water.AddComponent<BBWaterCollider>();
		GameObject heli = New("Heli");
		BBRotateHeli rotors = heli.AddComponent<BBRotateHeli>();
		rotors.main_Rotor_GameObject = New("MainRotor", heli);
		rotors.tail_Rotor_GameObject = New("TailRotor", heli);
		GameObject pad = New("HeliPad");
		pad.AddComponent<BoxCollider>();
		pad.AddComponent<BBHeliParentControl>().playerPOS = New("HeliSeat", pad).transform;
		pad.transform.FindChild("HeliSeat").position = new Vector3(50, 12, 50);

		GameObject mover = New("LocalMover");
		hoMove path = mover.AddComponent<hoMove>();
		mover.AddComponent<BBStopLocalMove>()._hoMuve = path;
		New("ScreenShot").AddComponent<BBGetScreenShoot>();
		New("KillFromEditor").AddComponent<killFormEditor>();
		BBSetButtonRoomInfo info = New("RoomInfoItem").AddComponent<BBSetButtonRoomInfo>();
		// Both labels are children of RoomInfoItem and are wired into its BBSetButtonRoomInfo
		// fields.
		info._uil_roomName = WithLabel(New("LabelRoomName", info.gameObject)).GetComponent<UILabel>();
		info._uil_playerNum = WithLabel(New("LabelPlayersNum", info.gameObject)).GetComponent<UILabel>();
	}
}
