/*
 * Exercises the in-match scene objects by passing text commands to Run and checking both the
 * returned text and live Unity objects. Run takes commands such as load, set, send, key, frames,
 * get, look and prefs and returns their combined output. When a test calls Run more than once, the
 * scene loaded by the first call is still present for the next. Several tests add a Recorder to a
 * found object between calls, and the next call's output is then checked for its 'got' lines.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchObjectsTests : HostTest
{
	[Theory]
	[InlineData(true, "fog True", "Dust", "MobileSky", "False")]
	[InlineData(false, "fog False", "MobileSky", "Dust", "True")]
	public void PlatformSetsUpDesktopOrMobile(bool standAlone, string fog, string shown, string gone, string buttons)
	{
		// The flag is set before frames 1, so every check reads the state one frame after the flag
		// is in place.
		string output = Run("load sceneWithAI", "set Platform isStandAlone " + standAlone, "frames 1", "look", "get MUI_Shoot enabled", "get MUI_ChangeWeapon enabled");
		Assert.Contains(fog, output);
		// Objects in the look listing appear as two spaces, the name and ' [', so this matches the
		// sky as a whole entry and not as part of a longer name.
		Assert.Contains("  " + shown + " [", output);
		Assert.DoesNotContain("  " + gone + " [", output);
		Assert.Contains("MUI_Shoot.enabled = " + buttons, output);
		Assert.Contains("MUI_ChangeWeapon.enabled = " + buttons, output);
		// This checks the live collider as well as the printed state: it is enabled exactly when
		// the platform is not standalone.
		Assert.Equal(!standAlone, GameObject.Find("MUI_Shoot").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void DeletePlayerPrefClearsThePreferences()
	{
		// An audio preference is written in the starting scene first, and the listing must then
		// end with a single selectedMAP entry, so that earlier preference is gone after the
		// delete.
		string output = Run("load startingScene", "send Menu OnActivateChekBoxAUDIO false", "load sceneWithAI", "set Platform deletePlayerPref true", "frames 1", "prefs");
		Assert.EndsWith("> prefs\nselectedMAP = 1\n", output);
	}

	[Fact]
	public void DamagedBotExplodesAndIsToldToGo()
	{
		// The bot is moved to a known point after 251 frames, so the explosion's position can be
		// compared with 3,4,5.
		Run("load sceneWithAI", "frames 251", "set BOTAi(Clone) position 3,4,5");
		GameObject.Find("BOTAi(Clone)").AddComponent<Recorder>();
		string output = Run("send BOTAi(Clone) ApplyDamage 30", "get Explosion(Clone) position");
		// The 'got autoDestroy' line comes from the Recorder added above and must follow the bot's
		// own damage line directly.
		Assert.Contains("BOT as Damage : 30\ngot autoDestroy\n", output);
		Assert.Contains("Explosion(Clone).position = (3.0, 4.0, 5.0)", output);
	}

	[Theory]
	[InlineData("Water", "[LNX]Bob", "got totalDamage 110")]
	[InlineData("Water", "HeliPad", "WaterCollider : HeliPad TAG : Untagged\n>")]
	[InlineData("HeliPad", "[LNX]Bob", "[LNX]Bob.position = (50.0, 12.0, 50.0)")]
	[InlineData("HeliPad", "Water", "Water.position = (0.0, 0.0, 0.0)")]
	public void TriggersActOnlyOnPlayers(string trigger, string other, string expected)
	{
		// Each case sends a trigger entry naming another object and then reads that object's
		// position. A player in water takes 110 damage, and a non-player in water is only logged.
		// The helipad moves the player to (50, 12, 50) and leaves water at the origin.
		Assert.Contains(expected, InMatch("send " + trigger + " OnTriggerEnter \"" + other + "\"", "get \"" + other + "\" position"));
	}

	[Fact]
	public void RotorsTurn()
	{
		// After 15 frames both rotors must show these quaternions, printed as x, y, z, w to one
		// decimal place.
		string output = Run("load sceneWithAI", "frames 15", "get MainRotor rotation", "get TailRotor rotation");
		Assert.Contains("MainRotor.rotation = (0.0, 0.0, 1.0, 0.3)", output);
		Assert.Contains("TailRotor.rotation = (0.7, 0.0, 0.0, 0.7)", output);
	}

	[Fact]
	public void RoomItemShowsItsRoom()
	{
		string output = Run("load sceneWithAI", "send RoomInfoItem ItemSetRoomName Arena", "send RoomInfoItem ItemSetPlayerNum 2/4", "look");
		// The two labels are consecutive lines in the look output, and the second is indented two
		// spaces.
		Assert.Contains("LabelRoomName [Untagged]: Arena\n  LabelPlayersNum [Untagged]: 2/4", output);
	}

	[Fact]
	public void EachJSavesTheNextScreenshot()
	{
		// Two J presses, each followed by two frames, leave the counter at 2 and must write the
		// files numbered 0 and 1 in the working directory. They are deleted afterwards so that a
		// later run does not find them already there.
		Assert.Contains("ScreenShot.progr = 2", Run("load sceneWithAI", "key J", "frames 2", "key J", "frames 2", "get ScreenShot progr"));
		foreach (string file in new[] { "Screenshot_level_1_0.png", "Screenshot_level_1_1.png" })
		{
			Assert.True(File.Exists(file));
			File.Delete(file);
		}
	}

	[Theory]
	[InlineData("Return", "AI", "test", "PLAYER NOT FOUND")]
	[InlineData("Return", "AI", "AI", "got totalDamage 20")]
	[InlineData("L", "", "test", "got totalDamage 120")]
	public void DebugKeysWorkOnlyInTheFirstFrame(string key, string name, string playerToKill, string expected)
	{
		Run("load sceneWithAI");
		GameObject.Find("AI").AddComponent<Recorder>();
		// The key is pressed in the first frame and again after it. The regex count below requires
		// exactly one match, so only the first press may act. A mismatched name logs not found, a
		// matching name deals 20, and L with an empty AI name deals 120.
		string output = Run("set KillFromEditor playerToKill " + playerToKill, "set AI name \"" + name + "\"", "key " + key, "frames 1", "key " + key, "frames 2");
		Assert.Single(Regex.Matches(output, Regex.Escape(expected)));
	}

	[Fact]
	public void KNetworkDestroysNamelessObjects()
	{
		Run("load sceneWithAI");
		GameObject.Find("AI").AddComponent<PhotonView>();
		// Both AI and Water lose their names, but only AI gets a PhotonView. K fails on Water with
		// the PhotonView error, and exactly one nameless Untagged entry, indented three spaces,
		// remains in the look listing.
		string output = Run("set AI name \"\"", "set Water name \"\"", "key K", "frames 1", "look");
		Assert.Contains("Error: Failed to 'network-remove' GameObject because has no PhotonView components: \n", output);
		Assert.Single(Regex.Matches(output, @"\n   \[Untagged\]"));
	}
}
