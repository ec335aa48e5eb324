/*
 * Any damage, however small, spawns an explosion at the bot and sends autoDestroy to this object
 * and its parents.
 */
using UnityEngine;

public class BOTAiDamageController : MonoBehaviour {
		
		public GameObject explosion;
		public GameObject newBOT;
		
		void Start () {
		
		}
		
		void Update () {
		
		}
		
		void ApplyDamage(int damage){
				Debug.Log("BOT as Damage : "+damage);
				
				Instantiate(explosion,transform.position, Quaternion.identity);
				
				gameObject.SendMessageUpwards("autoDestroy");
		}
}
