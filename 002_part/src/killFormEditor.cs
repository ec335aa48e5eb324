/*
 * Debug keys for damaging players: K network-destroys every GameObject with an empty name, L sends
 * those objects totalDamage of 120, and Return sends totalDamage of 20 to the object named
 * playerToKill. Start schedules this object's own destruction, which takes effect at the end of
 * the frame.
 */
using UnityEngine;

public class killFormEditor : MonoBehaviour {
		public RoomMultiplayerMenu _RoomMultiplayerMenu;
		public string playerToKill = "test";
		public bool gotNULLGameObject;
		public GameObject GOToKillNULL;

		void Start () {
				Debug.Log("[killFormEditor] destroying...");
				
				Destroy(gameObject);
				
		}
		
		void Update () {
				
				if(Input.GetKeyDown(KeyCode.K)){
						// FindObjectsOfType returns only active objects, so inactive unnamed ones
						// are skipped.
						GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
						foreach (GameObject go in objects) {
								if(go.name == string.Empty){
										PhotonNetwork.Destroy(go);
								}
						}
				}			
				if(Input.GetKeyDown(KeyCode.L)){
						GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
						foreach (GameObject go in objects) {
								if(go.name == string.Empty){
										Debug.Log("trovato null >>>>>>>>>>>> IN RETURN");
										go.transform.SendMessage("totalDamage", 120, SendMessageOptions.DontRequireReceiver);
								}
						}			
				}
				
				
				if(Input.GetKeyDown(KeyCode.Return)){
						print("playerToKill : "+playerToKill);
						GameObject go = GameObject.Find(playerToKill);
						if(go != null){
								go.transform.SendMessage("totalDamage", 20, SendMessageOptions.DontRequireReceiver);
								
						}else{
								Debug.Log("PLAYER NOT FOUND");
						}			
				}
				
		
		}
}
