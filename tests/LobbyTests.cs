/*
 * Scripts whole sessions against the host: loading the map 1 lobby, then creating, joining,
 * freezing and leaving rooms. Each test checks what the host prints and the static PhotonNetwork
 * and scene state the run leaves behind. Lobby and Match are shared step lists that other tests
 * extend. They often drop Match's first step or two with Skip, which lets them load another map,
 * set an option or add a room before the create-room steps run. A later Run or Look on the same
 * host continues from the state left by the previous one.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LobbyTests : HostTest
{
	// A player in the lobby of map 1 makes room Arena as Bob and plays in it.
	public static readonly string[] Lobby = { "load sceneWithAI", "frames 2" };
	/// <summary>
	/// Match adds a room name, a player name, the create-room button and two frames to Lobby;
	/// Skip(1) drops only the load of map 1, Skip(2) also drops the two lobby frames.
	/// </summary>
	public static readonly string[] Match = Lobby.Concat(new[] { "type BBInput_RoomName Arena", "type BBInput_PlayerName Bob",
		"send GameControl gotCreateRoomButton GameControl", "frames 2" }).ToArray();

	/// <summary>
	/// Appends a final look and cuts the output at the last echoed "&gt; look", so assertions see
	/// that snapshot only and not text printed by earlier steps.
	/// </summary>
	string Look(params string[] lines)
	{
		string output = Run(lines.Concat(new[] { "look" }).ToArray());
		return output.Substring(output.LastIndexOf("> look"));
	}

	[Fact]
	public void LobbyConnectsOnceAndNamesTheInputs()
	{
		string output = Run("load sceneWithAI", "frames 2", "prefs", "look");
		// A second connect attempt would print this complaint, so its absence shows the lobby
		// connects once.
		Assert.DoesNotContain("Connect() only works when disconnected", output);
		Assert.Contains("selectedMAP = 1", output);
		Assert.Contains("UILabelMessage [Untagged]: Opened Games : 0", output);
		// Each input's default text ends in a three-digit number that can change between runs, so
		// only the digit count is checked.
		Assert.Matches(new Regex(@"BBInput_RoomName \[Untagged\]: Room Name \d\d\d\n"), output);
		Assert.Matches(new Regex(@"BBInput_PlayerName \[Untagged\]: Player \d\d\d\n"), output);
	}

	[Theory]
	[InlineData("sceneWithAICUBE_2", "Opened Games : 0")]
	[InlineData("sceneWithAI", "Opened Games : 1")]
	public void RoomsAreKeptPerMap(string map, string rooms)
	{
		// Arena is made with 1 of 4 players on map 1 and gotOthersGame leaves; loading map 1 again
		// shows one room, loading map 2 shows none.
		string output = Run("load sceneWithAI", "frames 2", "room Arena 1 4", "send GameControl gotOthersGame", "frames 2",
			"load " + map, "frames 2", "look");
		Assert.Contains(rooms, output);
		Assert.Equal("app.exitgamescloud.com:5055", PhotonNetwork.ServerAddress);
	}

	[Fact]
	public void RoomListShowsAButtonPerRoom()
	{
		string look = Look(Lobby.Concat(new[] { "room Arena 1 4", "frames 1" }).ToArray());
		Assert.Contains("Opened Games : 1", look);
		// Each room becomes a child named after it, tagged roomButton, with a name label and a
		// players/maximum label; look prints children indented by two spaces.
		Assert.Contains("Arena [roomButton]\n  UILabelRoomName [Untagged]: Arena\n  UILabelPlayersNum [Untagged]: 1/4", look);
		Assert.DoesNotContain("noRoomsItem", look);
	}

	[Fact]
	public void FrozenRoomListStaysUntilThawed()
	{
		// The first press freezes the list before Arena arrives, so the noRoomsItem placeholder
		// stays; the second Look thaws it on the same host and Arena appears.
		string frozen = Look(Lobby.Concat(new[] { "send GameControl gotFreezeRoomUpdateButton GameControl", "room Arena 1 4", "frames 1" }).ToArray());
		Assert.Contains("noRoomsItem", frozen);
		Assert.DoesNotContain("Arena", frozen);
		string thawed = Look("send GameControl gotFreezeRoomUpdateButton GameControl", "frames 1");
		Assert.Contains("Arena [roomButton]", thawed);
		Assert.DoesNotContain("noRoomsItem", thawed);
	}

	[Fact]
	public void TestingFillsTheListWithPlaceholders()
	{
		string look = Look("load sceneWithAI", "set GameControl isTesting true", "frames 2");
		// Setting isTesting before the lobby frames fills the list with exactly 100 numbered
		// placeholder buttons.
		Assert.Equal(100, Regex.Matches(look, @"InventoryItem\d+ \[roomButton\]").Count);
		Assert.Contains("UILabelMessage [Untagged]: Joined Server Wait for Rooms...", look);
	}

	[Fact]
	public void CreatedRoomIsPlayed()
	{
		string output = Run(Match.Concat(new[] { "look", "get \"[LNX]Bob\" position", "get GameCamera far" }).ToArray());
		Assert.Contains("Joined room: Arena", output);
		Assert.Contains("quality 0, fog True, fullScreen True, lockCursor True", output);
		Assert.Contains("  [LNX]Bob [Player]", output);
		// The player may spawn at either of two points, so both positions are accepted.
		Assert.Matches(new Regex(@"position = \((0\.0, 0\.0, 0\.0|20\.0, 0\.0, 20\.0)\)"), output);
		Assert.Contains("GameCamera [Untagged]", output);
		Assert.Contains("GameCamera.far = 1000", output);
		// CameraNGUI and noRoomsItem appear in earlier looks; only the last look, taken in the
		// match, must lack them.
		Assert.DoesNotContain("CameraNGUI", output.Substring(output.LastIndexOf("> look")));
		Assert.DoesNotContain("noRoomsItem", output.Substring(output.LastIndexOf("> look")));
		Assert.Contains("AdMobAndroid.hideBanner(False)", output);
		// These lookups run after Run returns and read the objects the match left in the scene.
		Assert.True(GameObject.Find("MUI_Camera").GetComponent<Camera>().enabled);
		Assert.True(GameObject.Find("GameControl").GetComponent<MultiplayerChat>().enabled);
	}

	[Theory]
	[InlineData("sceneWithAICUBE_2", "GameCamera.far = 1000")]
	[InlineData("sceneBAGCity_MAP_3", "GameCamera.far = 80")]
	public void GameCameraFarPlaneFollowsTheMap(string map, string far)
	{
		// The map 2 or map 3 load replaces Match's map 1 load, so the far plane comes from that
		// map: 1000 on map 2, 80 on map 3.
		Assert.Contains(far, Run(new[] { "load " + map }.Concat(Match.Skip(1)).Concat(new[] { "get GameCamera far" }).ToArray()));
	}

	[Theory]
	[InlineData(true, true)]
	[InlineData(false, false)]
	public void RadarComesWithThePlayerOnlyWhenChecked(bool isChecked, bool radar)
	{
		// The checkbox is set in the start menu before Match loads map 1, so the choice has to
		// carry across scenes to decide whether the radar is made.
		string look = Look(new[] { "load startingScene", "send Menu OnActivateChekBoxRADAR " + isChecked }.Concat(Match).ToArray());
		Assert.Equal(radar, look.Contains("BBRadar(Clone)"));
	}

	[Theory]
	[InlineData("[99FF66]Faster", 0)]
	[InlineData("Fast", 1)]
	[InlineData("[FF6633]Simple", 2)]
	[InlineData("[FF0066]Good", 3)]
	public void ChosenQualityAppliesInTheMatch(string choice, int level)
	{
		// The choices are labels with optional colour tags; Faster, Fast, Simple and Good give
		// quality 0 to 3, seen in the match's quality line.
		Assert.Contains("quality " + level + ",", Look(new[] { "load sceneWithAI", "send GameControl gotQualitySelection " + choice }.Concat(Match.Skip(1)).ToArray()));
	}

	[Theory]
	[InlineData("[99FF66]3", 3)]
	[InlineData("4", 4)]
	[InlineData("[FF6633]5", 5)]
	[InlineData("[FF0066]6", 6)]
	[InlineData("8", 0)]
	public void ChosenMaxPlayersCapsTheRoom(string choice, int max)
	{
		// The labels give 3 to 6 players, while a choice not offered, such as 8, leaves the room's
		// maxPlayers at 0.
		Run(new[] { "load sceneWithAI", "send GameControl gotMaxPlayerRoomSelection " + choice }.Concat(Match.Skip(1)).ToArray());
		Assert.Equal(max, PhotonNetwork.room.maxPlayers);
	}

	[Fact]
	public void TakenRoomNameFails()
	{
		// Arena already exists with 2 of 4 players; Skip(2) then types the same name and presses
		// create, which fails and leaves no room.
		string look = Look(new[] { "load sceneWithAI", "frames 2", "room Arena 2 4", "frames 1" }.Concat(Match.Skip(2)).ToArray());
		Assert.Contains("UILabelMessage [Untagged]: Failed on creating room Name exists", look);
		Assert.Null(PhotonNetwork.room);
	}

	[Theory]
	[InlineData("1 4", "Joined room: Arena")]
	[InlineData("4 4", "UILabelMessage [Untagged]: Failed on connecting to room FULL...")]
	public void JoiningARoomFailsWhenFull(string players, string expected)
	{
		// Ann clicks Arena's button: at 1 of 4 she joins and shows as [LNX]Ann under the Player
		// tag, at 4 of 4 the full message shows and she is not made.
		string output = Run("load sceneWithAI", "frames 2", "room Arena " + players, "frames 1", "type BBInput_PlayerName Ann",
			"send GameControl gotClicFromRoomButton Arena", "frames 2", "look");
		Assert.Contains(expected, output);
		Assert.Equal(expected.StartsWith("Joined"), output.Contains("  [LNX]Ann [Player]"));
	}

	[Theory]
	[InlineData("key Tab")]
	[InlineData("send GameControl BBsetPause")]
	public void CreatorLeavingGoesToTheMenu(string leave)
	{
		// Either the Tab key or BBsetPause leaves; the creator is reported as master client, goes
		// through sceneLoading to the start menu and ends disconnected.
		string output = Run(Match.Concat(new[] { leave, "frames 1", "look", "frames 2", "look" }).ToArray());
		Assert.Contains("MUI_backRooms masterClient : True", output);
		Assert.Contains("level sceneLoading", output);
		Assert.Contains("level startingScene", output);
		Assert.False(PhotonNetwork.connected);
	}

	[Fact]
	public void JoinerLeavingIsBackInTheLobby()
	{
		string leaving = Look("load sceneWithAI", "frames 2", "room Arena 1 4", "frames 1", "send GameControl gotClicFromRoomButton Arena",
			"frames 2", "key Tab", "frames 1");
		// A player who joined rather than created sees the loading window for one frame and, one
		// frame later, is back in the lobby with quality 3 and the cursor unlocked.
		Assert.Contains("gui window: Loading Please Wait...\n  gui label: Loading...", leaving);
		string lobby = Look("frames 1");
		Assert.Contains("quality 3, fog True, fullScreen True, lockCursor False", lobby);
		Assert.Contains("CameraNGUI", lobby);
		Assert.Contains("Arena [roomButton]", lobby);
		foreach (string gone in new[] { "GameCamera", "BBRadar(Clone)", "LeaveRoomGUI", "[LNX]" }) Assert.DoesNotContain(gone, lobby);
	}

	[Fact]
	public void LeaveRoomGUIGoesToTheMenuAfter500Frames()
	{
		// MUI_backRooms sent in the lobby shows its text Bye as a label, and the menu scene loads
		// only after the 500 frames.
		string output = Run(Lobby.Concat(new[] { "send GameControl MUI_backRooms Bye", "frames 500", "look", "frames 2", "look" }).ToArray());
		Assert.Contains("level sceneWithAI", output);
		Assert.Contains("gui label: Bye", output);
		Assert.Contains("level startingScene", output);
	}

	[Fact]
	public void PauseDisconnectsAndResumeReconnects()
	{
		// After 150 lobby frames, pausing shows the failure text and resuming reconnects, so the
		// run ends connected.
		string output = Run(Lobby.Concat(new[] { "frames 150", "pause true", "pause false", "frames 1", "look", "frames 1" }).ToArray());
		string afterPause = output.Substring(output.IndexOf("> pause true"));
		Assert.Contains("FailedText [Untagged]: Failed to connect", afterPause);
		Assert.Contains("[OnConnectedToPhoton]", afterPause);
		Assert.True(PhotonNetwork.connected);
	}

	[Fact]
	public void DeathRespawnsTheTucTucAtTheFirstSpawnPoint()
	{
		string output = Run(Match.Concat(new[] { "send GameControl die \"[LNX]Bob\"", "frames 1", "get TucTucPrefab(Clone) name" }).ToArray());
		Assert.Contains("We got killed in DIE", output);
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		// The earlier [LNX]Bob is still found beside the respawned one, and the last one found,
		// the newest, stands at the origin.
		Assert.Equal(2, players.Count(p => p.name == "[LNX]Bob"));
		Assert.Equal("(0.0, 0.0, 0.0)", players.Last().transform.position.ToString());
	}

	[Fact]
	public void OthersGameDisconnectsToTheMenu()
	{
		string output = Run(Lobby.Concat(new[] { "send GameControl gotOthersGame", "frames 2", "look" }).ToArray());
		Assert.Contains("level startingScene", output);
		Assert.False(PhotonNetwork.connected);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void SecondPlayerStopsTheLocalMover(int players, bool moving)
	{
		// A player count of 1 leaves the local mover running, while 2 turns it off.
		string output = Run(Match.Concat(new[] { "player Alice", "frames 1", "send LocalMover gotNewPlayer " + players, "get LocalMover enabled" }).ToArray());
		Assert.Contains("Player connected", output);
		Assert.Contains("LocalMover.enabled = " + moving, output);
	}

	[Fact]
	public void BotKeepsThePlayerCompanyUntilSomeoneJoins()
	{
		string alone = Look(Match.Concat(new[] { "frames 250" }).ToArray());
		// After 250 frames alone exactly one bot exists; once Alice joins and 250 more frames
		// pass, the bot, its AI entry and spawner are gone and Alice shows as Remote.
		Assert.Single(Regex.Matches(alone, @"BOTAi\(Clone\)"));
		string joined = Look("player Alice", "frames 250");
		foreach (string gone in new[] { "BOTAi", "  AI ", "BOTSpawner" }) Assert.DoesNotContain(gone, joined);
		Assert.Contains("Alice [Remote]", joined);
	}
}
