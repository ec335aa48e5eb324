using UnityEngine;

public class loading : MonoBehaviour {
		// Use this for initialization
		void Start () {
				// Loads the scene name the menu stored before switching here.
				string myLevelToLoad = PlayerPrefs.GetString("levelToLoad");
				Application.LoadLevelAsync(myLevelToLoad);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
}
