/*
 * Mutes all audio only when the stored "activateSOUND" value is 1.
 */
using UnityEngine;

public class checkAudio : MonoBehaviour {
		
		void Start () {
				if(PlayerPrefs.GetInt("activateSOUND")== 1)
						AudioListener.volume = 0;
				else
						AudioListener.volume = 1;
		}
}
