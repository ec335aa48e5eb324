/*
 * Checks the start menu's map buttons and the failure panel by running the host and searching its
 * printed output for level loads, opened links and label text.
 */
using Xunit;

public class LoadingTests : HostTest
{
	[Theory]
	[InlineData("Button-MAP-1", true, "level sceneWithAI")]
	[InlineData("Button-MAP-2", true, "level sceneWithAICUBE_2")]
	[InlineData("Button-MAP-3", true, "OpenURL: https://itunes.apple.com/app/combat-in-the-fortress/id605834420?ls=1&mt=8")]
	[InlineData("Button-MAP-3", false, "level sceneBAGCity_MAP_3")]
	public void MapChoiceGoesThroughTheLoadingSceneToTheLobby(string button, bool iosAdvert, string expected)
	{
		string output = Run("load startingScene", "set Menu isIOSMilleniaADV " + iosAdvert, "send Menu gotGameChoose " + button,
			"frames 1", "look", "frames 4", "look");
		Assert.Contains(expected, output);
		// The map 3 row with the iOS flag set only opens a link, so no loading scene may load;
		// every other row goes through sceneLoading to an empty lobby.
		if (expected.StartsWith("level "))
		{
			Assert.Contains("level sceneLoading", output);
			Assert.Contains("UILabelMessage [Untagged]: Opened Games : 0", output);
		}
		else Assert.DoesNotContain("level sceneLoading", output);
	}

	[Fact]
	public void FailurePanelReloadsTheMenu()
	{
		string output = Run("load sceneWithAI", "net off", "frames 2", "look");
		Assert.Contains("FailedText [Untagged]: Failed to connect", output);
		Assert.Contains("level startingScene", Run("frames 1", "look"));
	}
}
