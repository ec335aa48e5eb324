// Stand-in for the NGUI user-interface library: the widgets the scripts read and write. The
// widgets' own events (clicks, checkboxes, sliders, popup lists) are sent by the host's send.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (label != null) label.text = value;
		}
	}
}

public class UICamera : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	/// <summary>
	/// Lays out the active children top-down, cellHeight apart, sorted by name.
	/// </summary>
	public void Reposition()
	{
		System.Collections.Generic.List<Transform> items = transform.children.FindAll(t => t.gameObject.activeSelf);
		items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < items.Count; i++) items[i].position = transform.position + new Vector3(0, -i * cellHeight, 0);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		return go;
	}

	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
