using UnityEngine;

public class BBSetButtonRoomInfo : MonoBehaviour {

	public UILabel _uil_playerNum;
	public UILabel _uil_roomName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Callers format the text; these only copy strings into the labels.
	/// </summary>
	public void ItemSetRoomName(string RName)
	{
		_uil_roomName.text = RName;
	}

	public void ItemSetPlayerNum(string PNum)
	{
		_uil_playerNum.text = PNum;
	}
}
