/*
 * Runs a parent menu with buttons that load the start scene or open web pages. When the device is
 * offline, a centred warning label appears at full opacity and then fades out over the following
 * frames. The first Escape press calls an exit method on the Android activity. NoExit quits on the
 * string "true" and otherwise clears the flag, so Escape can call the activity again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentScene : MonoBehaviour {
	//静态属性
	private const string str_UrlToKnowMore = "http://www.kids-app.example";
	private const string str_UrlToAppMore = "http://www.kids-app.example/app/app.html";
	private const string str_LoadRanScene = "loadToRanScene";
	private const int it_KeepMoveTime = 30;
	private const string str_AndroidExit = "unityCallAndroidExit";
	private const string str_Yes = "true";
	private const string str_No = "false";
	//自写属性
	private Rect RectLabelNetWorkInfo;
	private int it_KeepTime;
	private float ft_TouchMoveY;
	private Color fontColor;
	private AudioSource AudioButton;
	public AudioClip AudioClipButton;
	private bool bl_AndroidExit;

	void Awake() {
		// Computed once from the screen size: the rect spans 30% to 70% of the width and sits at
		// 92% of the height, near the bottom.
		RectLabelNetWorkInfo = new Rect (Screen.width * 0.3f, Screen.height * 0.92f, Screen.width * 0.4f, Screen.height * 0.06f);
		// Starts fully transparent, so the label stays invisible until an offline click sets alpha
		// to 1.
		fontColor = new Color (1, 1, 1, 0);
	}
	void Start() {
		AudioButton = gameObject.AddComponent<AudioSource> ();
		AudioButton.clip = AudioClipButton;
	}
	void Update () {
		FontColorControl ();
		InputEscape ();
	}
	void OnGUI() {
		DrawNetWorkInfo ();
	}
	//自写函数
	void DrawNetWorkInfo() {
		// These settings change the current GUI skin's label style, which other GUI labels drawn
		// with that skin share.
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = fontColor;
		// Font size follows screen height; for example, a 1080-pixel-high screen gives
		// FloorToInt(75.6) = 75.
		GUI.skin.label.fontSize = Mathf.FloorToInt (Screen.height * 0.07f);
		GUI.Label (RectLabelNetWorkInfo, "请检查网络");
	}
	bool GetNetWorkState() {
		if (Application.internetReachability.Equals (NetworkReachability.NotReachable)) {
			return false;
		}
		return true;
	}
	void FontColorControl() {
		if(fontColor.a > 0) {
			// Fades by 0.005 per frame, so starting from 1 the label disappears after about 200
			// frames; the else branch clamps any negative remainder to 0.
			fontColor.a -= 0.005f;
		}
		else {
			fontColor.a = 0;
		}
	}
	public void ToStartScene() {
		// Releases unreferenced assets before the start scene is loaded.
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel ("Load1StartButton");
	}
	public void OpenKnowMore() {
		if (GetNetWorkState ()) {
			Application.OpenURL (str_UrlToKnowMore);
		} else {
			fontColor.a = 1;
		}
	}
	public void OpenToAppMore() {
		if (GetNetWorkState ()) {
			Application.OpenURL (str_UrlToAppMore);
		} else {
			fontColor.a = 1;
		}
	}
	void InputEscape () {
		//判断返回键
		if (Input.GetKey(KeyCode.Escape)) {
			// GetKey is true on every frame the key is held, so this flag keeps a held key from
			// calling Android repeatedly.
			if (!bl_AndroidExit) {
				callAndroidJava (str_AndroidExit);
				bl_AndroidExit = true;
			} else {

			}
		} else {

		}
	}
	void NoExit(string YorN) {
		if (YorN.Equals (str_Yes)) {
			Application.Quit ();
		} else {
			bl_AndroidExit = false;
		}
	}
	/// <summary>
	/// Looks up the current activity through UnityPlayer and calls the named Java method on it,
	/// which relies on the Android Java bridge.
	/// </summary>
	void callAndroidJava(string methodName, params object[] args) {
		AndroidJavaClass mUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mActivity = mUnity.GetStatic<AndroidJavaObject>("currentActivity");
		mActivity.Call(methodName, args);
	}
}
