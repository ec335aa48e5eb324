/*
 * Shows a full-screen loading window with a centered label, then after a set number of frames
 * saves "startingScene" under "levelToLoad" and loads "sceneLoading".
 */
using UnityEngine;

public class BBLeaveRoomGUI : MonoBehaviour {

	int coubter = 0;
	/// <summary>
	/// The limit counts frames, not seconds, so the delay varies with frame rate.
	/// </summary>
	int maxCounter = 500;

	public GUISkin skin;
	Rect windowRect = new Rect(20, 20, 120, 50);  

	public string _label = string.Empty;

	// Use this for initialization
	void Start () {
		coubter = 0;
		maxCounter = 500;

		if (Application.platform == RuntimePlatform.OSXEditor) {
			maxCounter = 1500;
		}
	}
	
	// Update is called once per frame
	void Update () {
		coubter ++;
		// The counter resets first, so a later pass waits the full count again.
		if (coubter > maxCounter) {
			coubter = 0;
			PlayerPrefs.SetString("levelToLoad", "startingScene");
			Application.LoadLevel("sceneLoading");
		}
	}

	void OnGUI() {
		
		windowRect = new Rect (0, 0, Screen.width, Screen.height);
		windowRect = GUI.Window(0, windowRect, DoMyWindow, "Loading Please Wait...");
	}
	
	void DoMyWindow(int windowID) {
		
		GUI.skin = skin;
		
		// The offsets are half of 300 by 40, which centers the label on screen.
		GUI.Label(new Rect(Screen.width/2-150, Screen.height/2-20, 300, 40), _label);
		
	}
}
