/*
 * Shows both assigned objects at startup when the device reports any network reachability, and
 * hides both otherwise; the check runs once, not every frame.
 */
using UnityEngine;

public class ToApplyAndSpeak : MonoBehaviour {
	public GameObject ToApply;
	public GameObject ToSpeak;

	void Start () {
		ToApplyAndSpeakControl ();
	}

	void Update () {
	
	}

	void ToApplyAndSpeakControl() {
		if (Application.internetReachability.Equals (NetworkReachability.NotReachable)) {
			ToApply.SetActive (false);
			ToSpeak.SetActive (false);
		} else {
			ToApply.SetActive (true);
			ToSpeak.SetActive (true);
		}
	}
}
