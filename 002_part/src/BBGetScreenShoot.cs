using UnityEngine;

/// <summary>
/// Saves a numbered screenshot on each release of J.
/// </summary>
public class BBGetScreenShoot : MonoBehaviour {

    public int progr;
    public string levelName = "level_1";
	// Use this for initialization
	void Start () {
        progr = 0;
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyUp(KeyCode.J))
	    {
            // The counter restarts at 0 each run, so older files with the same level name get
            // overwritten.
            Application.CaptureScreenshot("Screenshot_"+levelName+"_" + progr+".png");
            progr++;
	    }
	}
}
