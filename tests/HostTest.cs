using System.IO;
using Xunit;

// The engine's state is static: one host, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the host, driven with the lines a player types.
/// </summary>
public abstract class HostTest
{
	protected readonly Host host = new Host();

	protected string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		host.Run(new StringReader(string.Join("\n", lines)), output);
		return output.ToString();
	}

	// In the match of LobbyTests.Match, with a Recorder on the player.
	protected string InMatch(params string[] lines)
	{
		Run(LobbyTests.Match);
		UnityEngine.GameObject.FindWithTag("Player").AddComponent<Recorder>();
		return Run(lines);
	}
}

/// <summary>
/// Stands for the player's and the bot's own scripts, outside the project: prints what they are sent.
/// </summary>
public class Recorder : UnityEngine.MonoBehaviour
{
	void MUI_Jump() { print("got MUI_Jump"); }
	void MUI_Crounch() { print("got MUI_Crounch"); }
	void MUI_prone() { print("got MUI_prone"); }
	void MUI_Shoot() { print("got MUI_Shoot"); }
	void MUI_ShootEXIT() { print("got MUI_ShootEXIT"); }
	void MUI_ChangeWeapon() { print("got MUI_ChangeWeapon"); }
	void MUI_aim() { print("got MUI_aim"); }
	void totalDamage(int damage) { print("got totalDamage " + damage); }
	void autoDestroy() { print("got autoDestroy"); }
}
