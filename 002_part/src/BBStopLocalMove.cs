/*
 * Disables the hoMove component once a room reports more than one player; it is never re-enabled
 * here.
 */
using UnityEngine;

public class BBStopLocalMove : MonoBehaviour {
		
		public hoMove _hoMuve;
		
		void Start () {
		
		}
		
		void Update () {
		
		}
		
		void gotNewPlayer(int numOfRoomPlayers){
				Debug.Log("BBStopLocalMove GOTPLAYER players room : "+numOfRoomPlayers);
				if(numOfRoomPlayers > 1){
						_hoMuve.enabled = false;
				} 
		}
}
