/*
 * Checks the on-screen mobile controls by sending them touch messages through the command host and
 * reading their fields back. Most tests pass their commands through InMatch. Two tests build on
 * LobbyTests.Lobby and LobbyTests.Match instead, to cover a scene with no player and a player
 * replaced during the match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TouchTests : HostTest
{
	[Theory]
	[InlineData("jump", "got MUI_Jump")]
	[InlineData("crounch", "got MUI_Crounch")]
	[InlineData("prone", "got MUI_prone")]
	[InlineData("shoot", "got MUI_Shoot")]
	[InlineData("changeWeapon", "got MUI_ChangeWeapon")]
	[InlineData("aim", "got MUI_aim")]
	public void ButtonTouchSendsItsCommandToThePlayer(string command, string message)
	{
		// The command field is overwritten on MUI_Jump itself, so one object covers all six
		// commands. The touch makes it opaque white, and the exit drops its alpha to 0.2.
		string output = InMatch("set MUI_Jump _MUICommand " + command, "send MUI_Jump OnMouseBeganMOBILE 1", "get MUI_Jump material.color",
			"send MUI_Jump OnMouseExitMOBILE 1", "get MUI_Jump material.color");
		Assert.Contains(message, output);
		Assert.Contains("material.color = RGBA(1.000, 1.000, 1.000, 1.000)\n> send MUI_Jump OnMouseExitMOBILE", output);
		Assert.EndsWith("material.color = RGBA(1.000, 1.000, 1.000, 0.200)\n", output);
		// Only the shoot command also sends an exit message to the player on release.
		Assert.Equal(command == "shoot", output.Contains("got MUI_ShootEXIT"));
	}

	[Fact]
	public void TouchWithNoPlayerIsDropped()
	{
		// With only the lobby loaded there is no player, so the touch is caught and logged rather
		// than delivered.
		Assert.Contains("[CATCH] *** 2 ********** [getMUIEvent][OnBeganMOBILE]", Run(LobbyTests.Lobby.Concat(new[] { "send MUI_Jump OnBeganMOBILE" }).ToArray()));
	}

	[Theory]
	[InlineData("MUI_CameraLeft", "isOVER_cameraRotateLeft_button", "", "-1")]
	[InlineData("MUI_CameraUp", "isOVER_cameraRotateUP_button", "", "1")]
	[InlineData("MUI_CameraLeft", "isOVER_cameraRotateLeft_button", "0.25,-0.75,0", "0.25")]
	[InlineData("MUI_CameraUp", "isOVER_cameraRotateUP_button", "0.25,-0.75,0", "0.25")]
	public void CameraButtonsTurnByTouchOrTilt(string button, string field, string tilt, string turn)
	{
		// An empty tilt means a plain touch; otherwise an acceleration vector is sent with
		// useAccelerationToMove on. A touch gives -1 or 1 and resets to 0 on exit, and only this
		// path writes the field as 0 to prefs. The tilt of 0.25,-0.75,0 gives 0.25 for both
		// buttons and keeps it after exit.
		string touch = tilt == "" ? " OnMouseOverMOBILE 1" : " gotAccelerationData " + tilt;
		string output = InMatch("set " + button + " useAccelerationToMove " + (tilt != ""), "send " + button + touch, "get " + button + " " + field,
			"send " + button + " OnMouseExitMOBILE 1", "get " + button + " " + field, "prefs");
		Assert.Contains(button + "." + field + " = " + turn + "\n> send", output);
		Assert.Contains(button + "." + field + " = " + (tilt == "" ? "0" : turn) + "\n> prefs", output);
		Assert.Equal(tilt == "", output.Contains("\n" + field + " = 0\n"));
	}

	[Theory]
	[InlineData("", "588.8 307.2", "(1.0, -1.0, 0.0)", "1", "0")]
	[InlineData("", "588.8 0", "(1.0, -5.0, 0.0)", "-1", "0")]
	[InlineData("", "665.6 192", "(2.0, -2.5, 0.0)", "0", "0.1")]
	[InlineData("", "604.16 192", "(1.2, -2.5, 0.0)", "0", "0")]
	[InlineData("joyStickInvertForwardDirection", "588.8 307.2", "(1.0, -1.0, 0.0)", "-1", "0")]
	[InlineData("joystickOnlyForwardBackward", "665.6 307.2", "(1.0, -1.0, 0.0)", "1", "0.1")]
	public void JoystickFollowsTheTouchAndReturnsHome(string setting, string mouse, string knob, string back, string right)
	{
		// At 588.8, 307.2 the knob sits at (1, -1, 0) with back 1, and at 588.8, 0 it stops at (1,
		// -5, 0) with back -1. At 665.6 right is 0.1, while 604.16 moves the knob only to x 1.2
		// with right 0. Inverting flips back to -1, and forward-backward only keeps x at 1.0 but
		// still reports right 0.1.
		string output = InMatch("set MUI_Joystick " + (setting == "" ? "doLog" : setting) + " true", "mouse " + mouse,
			"send MUI_Joystick OnMouseMovedMOBILE 1", "get MUI_Joystick position", "get MUI_Joystick isOVER_moveBack_button",
			"get MUI_Joystick isOVER_moveRight_button", "send MUI_Joystick OnMouseExitMOBILE 1", "get MUI_Joystick position", "prefs");
		Assert.Contains("position = " + knob + "\n", output);
		Assert.Contains("MUI_Joystick.isOVER_moveBack_button = " + back + "\n", output);
		Assert.Contains("MUI_Joystick.isOVER_moveRight_button = " + right + "\n", output);
		// On exit the knob returns to (1.0, -2.5, 0.0), and both fields are written as 0 to prefs.
		Assert.Contains("position = (1.0, -2.5, 0.0)\n", output);
		Assert.Contains("isOVER_moveBack_button = 0\nisOVER_moveRight_button = 0\n", output);
	}

	[Theory]
	[InlineData("MUI_CameraLeft OnMouseOverMOBILE 1", "MUI_CameraLeft isOVER_cameraRotateLeft_button", "-1")]
	[InlineData("MUI_Joystick OnMouseMovedMOBILE 1", "MUI_Joystick position", "(1.0, -1.0, 0.0)")]
	public void TouchWhileTheRetaggedPlayerHasNoSuccessorStillWorksTheControl(string touch, string field, string value)
	{
		// Retagging the player to Remote leaves no object tagged Player, yet the camera button and
		// joystick still update their own fields.
		string output = InMatch("set \"[LNX]Bob\" tag Remote", "mouse 588.8 307.2", "send " + touch, "get " + field);
		Assert.Contains(field.Replace(' ', '.') + " = " + value + "\n", output);
	}

	[Fact]
	public void RetaggedPlayerIsSwappedForTheCurrentOne()
	{
		// After the retag, the die message makes gotPlayer appear in the output. The Recorder on
		// the object now tagged Player then shows that the jump touch reaches it.
		Assert.Contains("gotPlayer", Run(LobbyTests.Match.Concat(new[] { "set \"[LNX]Bob\" tag Remote", "send GameControl die \"[LNX]Bob\"", "frames 1" }).ToArray()));
		GameObject.FindWithTag("Player").AddComponent<Recorder>();
		Assert.Contains("got MUI_Jump", Run("send MUI_Jump OnMouseBeganMOBILE 1"));
	}
}
