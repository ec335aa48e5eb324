/*
 * Any collider tagged "Player" entering this trigger is sent totalDamage of 110; objects without
 * that receiver are ignored.
 */
using UnityEngine;

public class BBWaterCollider : MonoBehaviour {
		void Start () {
		
		}
		
		void Update () {
		
		}
		
		void OnTriggerEnter(Collider other) { 
				Debug.Log("WaterCollider : "+other.gameObject.name +" TAG : "+other.gameObject.tag);
				if(other.gameObject.tag == "Player" ){
						other.gameObject.SendMessage("totalDamage", 110, SendMessageOptions.DontRequireReceiver);
				}
		}
}
