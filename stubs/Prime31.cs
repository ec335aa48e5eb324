// Stand-in for Prime31's Play Games and AdMob plug-ins: no Google account or ad network here. The
// account dialog is not rebuilt: authenticate signs the player in, and the native screens are
// printed.
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn, signedInBefore;

	// For the host: a new run, nobody signed in yet.
	public static void Reset() { signedIn = signedInBefore = false; }

	public static void authenticate()
	{
		signedIn = signedInBefore = true;
		Debug.Log("PlayGameServices: signed in");
	}

	public static void attemptSilentAuthentication()
	{
		signedIn = signedInBefore;
		Debug.Log("PlayGameServices: silent sign-in " + (signedIn ? "succeeded" : "failed"));
	}

	public static bool isSignedIn() { return signedIn; }
	public static void showLeaderboards() { Debug.Log("PlayGameServices: leaderboards"); }
	public static void showAchievements() { Debug.Log("PlayGameServices: achievements"); }
	public static void showShareDialog(string prefillText, string urlToShare) { Debug.Log("PlayGameServices: share \"" + prefillText + "\" " + urlToShare); }
}

public static class AdMobAndroid
{
	public static void hideBanner(bool shouldHide) { Debug.Log("AdMobAndroid.hideBanner(" + shouldHide + ")"); }
}
