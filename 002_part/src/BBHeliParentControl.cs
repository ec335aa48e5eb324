/*
 * Moves any object tagged Player that enters this trigger to the position of playerPOS, leaving
 * its rotation unchanged, and logs the name of every object entering or leaving.
 */
using UnityEngine;

public class BBHeliParentControl : MonoBehaviour {
    public GameObject parentPadre;
    public Transform playerPOS;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{

	       Debug.Log ("triggerEnter : "+other.gameObject.name);
	       if(other.gameObject.tag == "Player")
	       {
	       	other.transform.position = playerPOS.position;
	       }
	}
	
	void OnTriggerExit(Collider other)
	{

	       	Debug.Log ("triggerExit : "+other.gameObject.name);
	}
}
