/*
 * Turns the frame player into a loading button. Awake loads the sprites and Start initializes
 * playback. Each frame plays the animation and loads the next scene once the button has been
 * clicked and a play-once run has ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingButton : UIImagePlay {
	//静态不可变属性
	private const string str_LoadSceneName = "Load2SelectPicOrCar";
	//自写属性
	private bool bl_ButtonClicked;

	void Awake() {
		AwakeLoadResources ();
	}

	void Start () {
		StartIni ();
	}
	
	void Update () {
		PlayImage ();
		ButtonLoadNextScene ();
	}
	//自定义函数
	public void ButtonClick() {
		// Clears looping so the animation runs once toward this end frame, which
		// ButtonLoadNextScene waits for.
		it_EndLoopNum = FirstCartoon.Length - 1;
		bl_Loop = false;
		bl_ButtonClicked = true;
		Application.LoadLevel (str_LoadSceneName);
	}
	private void ButtonLoadNextScene() {
		//播放结束后加载下一个场景
		if (bl_ButtonClicked && bl_PlayOver) {
			Application.LoadLevel (str_LoadSceneName);
		}
	}
}
