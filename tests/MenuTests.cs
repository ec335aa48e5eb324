/*
 * Drives the starting-scene menu through the command host, covering store links, sound, tilt,
 * quality, server region, sign-in screens and the web message banner. Many choices are made in the
 * starting scene and checked after a later load, either through the prefs listing or through
 * global state such as PhotonNetwork.ServerAddress and PlayGameServices.isSignedIn. The web
 * message tests start a loopback HttpListener of their own and point the WebMessage fields at it,
 * so both requests get fixed answers. Pointing those fields at a port with no listener covers the
 * failure path instead.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	[Theory]
	[InlineData("GPlay", "Button-OtherGame", "OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio")]
	[InlineData("Amazon", "Button-OtherGame", "OpenURL: http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=ExampleStudio&node=2350149011")]
	[InlineData("IOS", "Button-OtherGame", "OpenURL: https://itunes.apple.com/us/artist/example-studio/id000000000?ign-mpt=uo%3D4")]
	[InlineData("BB10", "Button-OtherGame", "OpenURL: http://appworld.blackberry.com/webstore/content/32958890")]
	[InlineData("GENERIC", "Button-OtherGame", "OpenURL: http://www.studio.example")]
	[InlineData("GPlay", "Button-LastGame", "OpenURL: https://play.google.com/store/apps/details?id=com.examplestudio.RisingSunBoxing")]
	public void StoreButtonsOpenTheFirstSetFlagsLink(string flag, string button, string link)
	{
		// GENERIC is always set first, with one more flag on top. The filter keeps only OpenURL
		// lines and requires exactly one, so a set store flag takes precedence over GENERIC and no
		// second link opens.
		string output = Run("load startingScene", "set Menu GENERIC true", "set Menu " + flag + " true", "send Menu gotGameChoose " + button);
		Assert.Equal(new[] { link }, output.Split('\n').Where(line => line.StartsWith("OpenURL")));
	}

	[Fact]
	public void OtherGamesOnLinuxTogglesFullScreenAndQuitEndsTheProgram()
	{
		// With no store flag set, the other-games button leaves the screen in full screen mode as
		// shown by look.
		Assert.Contains("fullScreen True", Run("load startingScene", "frames 1", "send Menu gotGameChoose Button-OtherGame", "look"));
		string output = Run("send Menu gotGameChoose \"Button - Quit\"", "look");
		// Quit ends the host program, so the following look never runs and its prompt echo never
		// appears.
		Assert.DoesNotContain("> look", output);
	}

	[Theory]
	[InlineData(false, "activateSOUND = 1", "volume 0")]
	[InlineData(true, "activateSOUND = 0", "volume 1")]
	public void SoundCheckboxMutesTheNextScene(bool isChecked, string pref, string volume)
	{
		// The checkbox is first set to the opposite value and the scene reloaded, so the second
		// send changes the stored value and the third load shows its effect. Only the output after
		// the last look is searched for the volume. Checked stores 0 and plays at volume 1;
		// unchecked stores 1 and plays at volume 0.
		string output = Run("load startingScene", "send Menu OnActivateChekBoxAUDIO " + !isChecked, "load startingScene", "frames 1",
			"send Menu OnActivateChekBoxAUDIO " + isChecked, "load startingScene", "frames 1", "prefs", "look");
		Assert.Contains(pref, output);
		Assert.Contains(volume, output.Substring(output.LastIndexOf("> look")));
	}

	[Theory]
	[InlineData("0.2", "0.4")]
	[InlineData("0.5", "0.5")]
	[InlineData("0.8", "0.6")]
	public void TiltSliderSnapsAndTheControlsTakeIt(string slider, string factor)
	{
		// The slider is moved in the menu and read back from the camera control in the match
		// scene. 0.2 gives 0.4, 0.5 stays 0.5 and 0.8 gives 0.6, so the factor is not the raw
		// slider value.
		string output = Run("load startingScene", "send Menu OnSliderChange " + slider, "load sceneWithAI", "frames 1",
			"get MUI_CameraUp accelerationDeviceInclinationVerticalFactor");
		Assert.Contains("MUI_CameraUp.accelerationDeviceInclinationVerticalFactor = " + factor, output);
	}

	[Theory]
	[InlineData("[99FF66]Faster", 0)]
	[InlineData("Simple", 2)]
	[InlineData("[FF6633]Beautiful", 3)]
	[InlineData("[FF0066]Fantastic", 4)]
	[InlineData("Ultra", 0)]
	public void QualityChoiceIsStoredAndApplied(string choice, int level)
	{
		// Each choice is stored as StandAloneQuality and applied at once, as the quality field in
		// look shows. The bracketed colour tags are part of the choice text, and Ultra gives level
		// 0 just as Faster does.
		string output = Run("load startingScene", "frames 1", "send Menu onQualitySelectionChange " + choice, "prefs", "look");
		Assert.Contains("StandAloneQuality = " + level, output);
		Assert.Contains("quality " + level + ",", output);
	}

	[Theory]
	[InlineData("[99FF66]US East", "app-us.exitgamescloud.com:5055")]
	[InlineData("EU", "app-eu.exitgamescloud.com:5055")]
	[InlineData("[FF0066]Asia", "app-asia.exitgamescloud.com:5055")]
	[InlineData("Best", "app.exitgamescloud.com:5055")]
	public void ServerChoicePicksTheRegionConnectedTo(string choice, string address)
	{
		// The region picked in the menu is read from PhotonNetwork.ServerAddress after two frames
		// of the match scene, and Best gives the address without a region prefix.
		Run("load startingScene", "send Menu onServerSelectionChange " + choice, "load sceneWithAI", "frames 2");
		Assert.Equal(address, PhotonNetwork.ServerAddress);
	}

	[Theory]
	[InlineData(true, false, "quality 3, fog False, fullScreen False", false)]
	[InlineData(false, true, "quality 3, fog False, fullScreen True", false)]
	[InlineData(false, false, "quality 2, fog False, fullScreen True", true)]
	public void MenuStartSetsQualityAndHidesTiltOnDesktop(bool linux, bool mac, string settings, bool tiltShown)
	{
		// The Linux flag gives quality 3 without full screen, and the Mac flag gives quality 3 in
		// full screen. With neither flag, quality is 2 and the tilt option and its label stay in
		// the listing.
		string output = Run("load startingScene", "set Menu LINUX " + linux, "set Menu isMACRelease " + mac, "frames 1", "look");
		Assert.Contains(settings, output);
		Assert.Equal(tiltShown, output.Contains("TiltOption"));
		Assert.Equal(tiltShown, output.Contains("DevicesLabel"));
	}

	[Theory]
	[InlineData("3", "LabelGrado3")]
	[InlineData("grado 4 5", "LabelGrado4")]
	public void GradeLabelIsWhitened(string grade, string label)
	{
		// The grade preference is written directly before loading. For "grado 4 5" it is label 4
		// that turns white, while label 5 keeps a red channel of 0.5.
		PlayerPrefs.SetString("playerGrado", grade);
		string output = Run("load startingScene", "frames 1", "get " + label + " color", "get LabelGrado5 color");
		Assert.Contains(label + ".color = RGBA(1.000, 1.000, 1.000, 1.000)", output);
		Assert.Contains("LabelGrado5.color = RGBA(0.500", output);
	}

	[Fact]
	public void SilentSignInWorksOnceAnAccountSignedIn()
	{
		// In the first run, silent sign-in fails and the explicit sign-in follows, yet it still
		// reports not signed in after 210 frames. The second run in the same test signs in
		// silently and never reaches the explicit sign-in.
		string first = Run("load startingScene", "frames 210");
		Assert.Contains("PlayGameServices: silent sign-in failed\nPlayGameServices: signed in\nPlayGameServices.isSignedIn : False", first);
		string second = Run("load startingScene", "frames 210");
		Assert.Contains("silent sign-in succeeded\nPlayGameServices.isSignedIn : True", second);
		Assert.DoesNotContain("PlayGameServices: signed in", second);
	}

	[Theory]
	[InlineData("showRanking", "PlayGameServices: leaderboards")]
	[InlineData("showRisultati", "PlayGameServices: achievements")]
	[InlineData("showShareDialog", "PlayGameServices: share \"Hello let's play Combat In The fortress!\" http://studio.example")]
	public void PlayGamesScreensNeedSignIn(string message, string screen)
	{
		// While signed out, each request shows the LabelLoggedGPlay prompt instead of its screen.
		// After 310 frames the prompt is gone and MainUI is back. Splitting on the frames command
		// separates the two look listings, and the final send then does open the screen.
		string signedOut = Run("load startingScene", "frames 1", "send Menu " + message, "look", "frames 310", "look");
		Assert.DoesNotContain(screen, signedOut);
		string[] looks = signedOut.Split("> frames 310");
		Assert.Contains("LabelLoggedGPlay", looks[0]);
		Assert.DoesNotContain("MainUI", looks[0]);
		Assert.DoesNotContain("LabelLoggedGPlay", looks[1]);
		Assert.Contains("MainUI", looks[1]);
		Assert.Contains(screen, Run("send Menu " + message));
	}

	[Theory]
	[InlineData("gotLogin", true)]
	[InlineData("gotNOTLogin", false)]
	public void SignInPromptCloses(string answer, bool signedIn)
	{
		// Either answer closes the prompt and restores MainUI, but only gotLogin leaves
		// PlayGameServices signed in.
		string output = Run("load startingScene", "frames 1", "send Menu showRanking", "send Menu " + answer, "look");
		string look = output.Substring(output.LastIndexOf("> look"));
		Assert.DoesNotContain("LabelLoggedGPlay", look);
		Assert.Contains("MainUI", look);
		Assert.Equal(signedIn, PlayGameServices.isSignedIn());
	}

	// The message server, on a loopback port of its own.
	static string Serve()
	{
		HttpListener listener = new HttpListener();
		// The trailing slash is required for an HttpListener prefix, and WebMessage appends the
		// path names directly to this URL.
		string url = "http://127.0.0.1:" + FreePort() + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		// Each request is answered on a background task: the /players path gets 7 and every other
		// path gets Hello. The loop runs for the rest of the test process.
		Task.Run(async () =>
		{
			while (true)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/players" ? "7" : "Hello");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		return url;
	}

	static int FreePort()
	{
		// Binding to port 0 lets the system choose an unused loopback port. The probe is stopped
		// at once, so the returned port has no listener unless Serve later opens one.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	string[] WebMessage(string url, string platform)
	{
		// The URL ends in a slash, so the two fields become .../message and .../players. The
		// platform is set before frames 2, and look and prefs come last for the assertions.
		return new[] { "load startingScene", "platform " + platform, "set WebMessage GetHighscoreUrl " + url + "message",
			"set WebMessage GetPlayersRoomNumUrl " + url + "players", "frames 2", "look", "prefs" };
	}

	[Theory]
	[InlineData("Android", "2.0")]
	[InlineData("BlackBerryPlayer", "1.0")]
	[InlineData("WindowsPlayer", "0.0")]
	public void WebMessageShowsWithTheInstalledVersion(string platform, string version)
	{
		// Android shows version 2.0, BlackBerryPlayer 1.0 and WindowsPlayer 0.0, each followed by
		// the server's Hello. The players answer 7 is stored as playersRoomNumber.
		string output = Run(WebMessage(Serve(), platform));
		Assert.Contains("WebMessageText [Untagged]: Installed Version : " + version + " Hello", output);
		Assert.Contains("playersRoomNumber = 7", output);
	}

	[Fact]
	public void WebMessageWithNoServerShowsNothing()
	{
		// With a fresh port and no listener, both requests fail: each error is logged, the text
		// stays empty and no player count is stored.
		string output = Run(WebMessage("http://127.0.0.1:" + FreePort() + "/", "Android"));
		Assert.Contains("There was an error getting the high score: ", output);
		Assert.Contains("There was an error getting room Players Num: ", output);
		Assert.Contains("WebMessageText [Untagged]: \n", output);
		Assert.DoesNotContain("playersRoomNumber", output);
	}

	[Fact]
	public void WebMessageGoesAfterItsTimeAndAnyKeyRemovesIt()
	{
		// After ten frames with secToDestroy at 0.1, the text is gone but the WebMessage object
		// remains. Pressing A then removes the object too.
		string output = Run("load startingScene", "set WebMessage secToDestroy 0.1", "frames 10", "look", "key A", "frames 1", "look");
		string[] looks = output.Split("> key A");
		Assert.DoesNotContain("WebMessageText", looks[0]);
		Assert.Contains("WebMessage ", looks[0]);
		Assert.DoesNotContain("WebMessage ", looks[1]);
	}
}
