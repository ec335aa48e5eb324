using UnityEngine;

public class BBSetCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// An unset key gives 0; maps outside 1-3 keep the camera's own far plane.
		int _selectedMAP = PlayerPrefs.GetInt ("selectedMAP");

		if (_selectedMAP == 1) {
			camera.far = 1000;
		}
		
		if (_selectedMAP == 2) {
			camera.far = 1000;
		}
		
		if (_selectedMAP == 3) {
			camera.far = 80;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
