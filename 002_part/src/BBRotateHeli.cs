using UnityEngine;

public class BBRotateHeli : MonoBehaviour {

	public GameObject main_Rotor_GameObject;
	public GameObject tail_Rotor_GameObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// deltaTime makes these degrees per second: 500 for the main rotor, 300 for the tail.
		main_Rotor_GameObject.transform.Rotate (0, 0, Time.deltaTime * 500, Space.Self);
		tail_Rotor_GameObject.transform.Rotate (Time.deltaTime * 300, 0, 0, Space.Self);
	}
}
