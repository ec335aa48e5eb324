/*
 * Every five seconds, starting after five, checks for an object tagged "Remote". If one exists, it
 * destroys the bot clone, the AI object and itself, which ends the checks. Otherwise it spawns a
 * bot when none named "BOTAi(Clone)" exists.
 */
using UnityEngine;

public class activateBOT : MonoBehaviour {
		
		public GameObject newBOT;
		public GameObject AI;
		
		void Start () {
				InvokeRepeating("checkForBOT",5,5);
		}
		
		void checkForBOT(){
				//get Remote servers
				GameObject otherServer = GameObject.FindGameObjectWithTag("Remote");
				if(otherServer != null){
						//there is another server connected
						GameObject myBot = GameObject.Find("BOTAi(Clone)");
						if(myBot != null){
								Destroy(myBot);
						}
						
						Destroy(AI);
						Destroy(gameObject);
				}else{
						//got only one server
						GameObject myBot = GameObject.Find("BOTAi(Clone)");
						if(myBot == null){
								Instantiate(newBOT);
						}
				}			
		}
		
		void Update () {
				
		}
}
