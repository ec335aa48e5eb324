/*
 * Shows a message fetched from a web script along with the installed version, and stores a player
 * count fetched from a second script. The message object is destroyed after secToDestroy seconds,
 * and any key press destroys this whole object earlier. Both requests start together as
 * coroutines, so they can finish in either order.
 */
using UnityEngine;
using System.Collections;

public class destroyObjAfterSec : MonoBehaviour {
		// URL to the php script that will get the high score
		public string GetHighscoreUrl = "http://server.studio.example/conbatforest/getMessageAlert.php";
		public string GetPlayersRoomNumUrl = "http://server.studio.example/conbatforest/getPlayersNum.php";

		public GameObject webMesssage;
		public GUIText webMessageGuiText;
		
		//Current Versions
		public string IOSVersion = "2.0";
		public string ANDROIDVersion = "2.0";
		public string MACVersion = "2.0";
		public string BBVersion= "1.0";
		public float secToDestroy = 10;
		
		private string currentVersion = string.Empty;

		
		/// <summary>
		/// Chooses the version string shown with the web message, then fetches the message and the
		/// players' count. Unknown platforms show "0.0".
		/// </summary>
		void Start () {
				//Set current Version
				if(Application.platform == RuntimePlatform.Android){
						currentVersion = ANDROIDVersion;
				}
				else if(Application.platform == RuntimePlatform.IPhonePlayer){
						currentVersion = IOSVersion;
				}
				else if(Application.platform == RuntimePlatform.OSXPlayer){
						currentVersion = MACVersion;
				}
				else if(Application.platform == RuntimePlatform.BlackBerryPlayer){
						currentVersion = BBVersion;
				}else{
						currentVersion = "0.0";
				}
				
				
				// Destroy is given a delay, so the message stays for secToDestroy seconds, 10 by
				// default.
				Destroy(webMesssage,secToDestroy);
				
				StartCoroutine(GetScore(GetHighscoreUrl));
				StartCoroutine(GetRoomPlayersNum(GetPlayersRoomNumUrl));
		}
		
		void Update () {
				if (Input.anyKey){
						// Destroying this object also stops both coroutines, so a key press before
						// a reply arrives drops that result.
						Destroy(gameObject);
				}
		}
		
		
		System.Collections.IEnumerator GetRoomPlayersNum(string Url){
				WWW www = new WWW(Url);
				yield return www;
				
				// An empty body counts as a failure and nothing is stored; a non-numeric body
				// makes int.Parse throw.
				if (www.text == string.Empty)
						print("There was an error getting room Players Num: " + www.error);
				else{
						int myPlayersNum = int.Parse(www.text);
						PlayerPrefs.SetInt("playersRoomNumber", myPlayersNum);
						Debug.Log("webMessage ROOM Players = " + PlayerPrefs.GetInt("playersRoomNumber"));
				}
		}
		
		System.Collections.IEnumerator GetScore(string GetHighscoreUrl){
				WWW www = new WWW(GetHighscoreUrl);
				yield return www;
				
				if (www.text == string.Empty)
						print("There was an error getting the high score: " + www.error);
				else{
						webMessageGuiText.text = "Installed Version : "+currentVersion+" "+ www.text;
						Debug.Log("webMessage = " + webMessageGuiText.text);
				}
		}
}
