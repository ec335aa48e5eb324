using UnityEngine;
using System.Collections;

public class reloadLevel : MonoBehaviour {
		
		public GameObject _guiText;
		
		/// <summary>
		/// Loads the first scene in build order asynchronously and destroys _guiText only after
		/// loading finishes.
		/// </summary>
		IEnumerator Start() {
				AsyncOperation async = Application.LoadLevelAsync (0);
				
				yield return async;
				
				Destroy(_guiText);
				
		}
		
		void Update () {
				
		}
}
