/*
 * Loads the scene named in str_SceneName, or build index 1 when it is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadNextScene : MonoBehaviour {
	public string str_SceneName;

	public void LoadLevel() {
		if (str_SceneName.Equals (string.Empty)) {
			Application.LoadLevel (1);
		} else {
			Application.LoadLevel (str_SceneName);
		}
	}
}
