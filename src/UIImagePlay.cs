/*
 * Plays sprite frame animations on a UI Image. Each name in str_CartoonFile is loaded from
 * Resources as one frame group, and while bl_Play is set, Update steps through the current group
 * at it_FramesPerSecond. It has three modes: loop back to it_StartLoopNum after the end frame,
 * ping-pong between frame 0 and the end frame when bl_LoopEndToStart is set, or play once and then
 * raise bl_PlayOver. Resources must be loaded before StartIni, which reads the frame groups and
 * starts the background AudioSource.
 */
using UnityEngine;
//有关UI的程命名空间（类似引用）
using UnityEngine.UI;

public class UIImagePlay : MonoBehaviour {
	protected const int it_StartLastFrameNum = 3;//开始和末尾不播帧数
	//自写属性属于引擎编辑器上的变量
	[SerializeField]
	protected string[] str_CartoonFile;//存贮资源的文件名
	[SerializeField]
	protected int it_FramesPerSecond = 20 , it_StartLoopNum , it_EndLoopNum;
	[SerializeField]
	protected bool bl_Loop , bl_Play  = true , bl_LoopEndToStart;

	//自写属性
	protected bool bl_LoopOver { get; private set; }//循环到达最后一张
	protected bool bl_StartToEnd { get; private set; }//此时应从前往后播
	protected bool bl_PlayOver { get; private set; }//播放结束
	protected float ft_TimePerFrame { get; private set; }//每帧的时间
	protected Sprite[][] FirstCartoon;//存储含有多组帧
	protected int it_NowPlayNum;//当前播放的帧组
	/// <summary>
	/// ft_NowFrameTime holds the time gathered since the last frame change and is reset to 0 on
	/// each change.
	/// </summary>
	protected float ft_NowFrameTime , ft_MusicTime = 2.3f;
	protected int it_NowFrameNum;//当前存帧
	protected AudioSource AudioBackGround;
	public AudioClip AudioClipBackGround;

	private Image ImageScript;//表示引擎上面的UI.Image脚本

	void Start() {
		AwakeLoadResources ();
		StartIni ();
	}
	void Update() {
		if(bl_Play) {
			PlayImage ();
		}
	}
	//设置是否执行PlayImage函数
	public void SetPlayNow(bool PlayOrNot) {
		bl_Play = PlayOrNot;
	}
	//查询是否执行PlayImage函数
	public bool GetPlayNow() {
		return bl_Play;
	}
	//设置需要播放的那个文件
	public void SetFile(string FileName) {
		// Only replaces the names; the loaded frames change only when AwakeLoadResources runs
		// again.
		str_CartoonFile = new string[1];
		str_CartoonFile [0] = FileName;
	}
	public void SetFile(string[] FilesName) {
		str_CartoonFile = new string[FilesName.Length];
		for (int i = 0; i < str_CartoonFile.Length; i++) {
			str_CartoonFile [i] = FilesName [i];
		}
	}
	//设置当前播放的是哪组帧
	public void SetNowPlayNum(int toplay) {
		Debug.Log (toplay);
		// Out-of-range group numbers are ignored; negative values are not checked. The end frame
		// follows the new group, which may hold fewer frames.
		if (toplay < FirstCartoon.Length) {
			it_NowPlayNum = toplay;
			it_EndLoopNum = FirstCartoon [it_NowPlayNum].Length - 1;
			it_NowFrameNum = Mathf.Min (it_NowFrameNum, it_EndLoopNum);
		}
	}
	public int GetNowPlayNum() {
		return it_NowPlayNum;
	}
	//加载资源
	protected void AwakeLoadResources() {
		// Groups keep the order of str_CartoonFile, and a name that matches no sprites gives an
		// empty group.
		FirstCartoon = new Sprite[str_CartoonFile.Length][];
		for (int i = 0; i < str_CartoonFile.Length; i++) {
			FirstCartoon [i] = Resources.LoadAll<Sprite> (str_CartoonFile [i]);
		}
		AudioBackGround = gameObject.AddComponent<AudioSource> ();
		AudioBackGround.clip = AudioClipBackGround;
		AudioBackGround.loop = false;
		ImageScript = gameObject.GetComponent<Image> ();
		//初始化参数
		ft_TimePerFrame = 1.0f / it_FramesPerSecond;
	}
	//开始播放
	protected void StartIni() {
		bl_StartToEnd = true;
		//判断是否循环来播放
		if (it_NowPlayNum < FirstCartoon.Length) {
			if (bl_LoopEndToStart) {
				it_EndLoopNum = FirstCartoon [it_NowPlayNum].Length - 1;
			}
			//检测是否赋初值
			if (it_EndLoopNum.Equals (0)) {
				it_EndLoopNum = FirstCartoon [it_NowPlayNum].Length - 1;
			}
		}
		AudioBackGround.Play ();
	}
	//自写函数PlayImage播放动画
	protected void PlayImage() {
		if(bl_Loop) {
			//控制动画播放
			if (ft_NowFrameTime > ft_TimePerFrame && it_NowFrameNum < it_EndLoopNum) {
				if (bl_LoopEndToStart && !bl_StartToEnd) {
					it_NowFrameNum--;
				} else {
					it_NowFrameNum++;
				}
				ft_NowFrameTime = 0;
				ImageScript.sprite = FirstCartoon [it_NowPlayNum][it_NowFrameNum];
			} else {
				ft_NowFrameTime += Time.deltaTime;
			}
			//控制动画的循环
			if (bl_LoopEndToStart) {
				// At the end frame, once its time has passed, the direction flips to backward;
				// frame 0 turns it forward again. With an end frame of 3 the sequence is
				// 0,1,2,3,2,1,0,1, and so on.
				if (it_NowFrameNum.Equals (it_EndLoopNum) && ft_NowFrameTime > ft_TimePerFrame) {
					it_NowFrameNum--;
					bl_StartToEnd = false;
					ft_NowFrameTime = 0;
					ImageScript.sprite = FirstCartoon [it_NowPlayNum][it_NowFrameNum];
				}
				else if (it_NowFrameNum.Equals (0)) {
					bl_StartToEnd = true;
				}
			} else {
				// bl_LoopOver is true only while the end frame is shown. After one frame time it
				// jumps to it_StartLoopNum; for example, start 2 and end 5 give 0 to 5 once, then
				// 2 to 5 repeatedly.
				if (it_NowFrameNum.Equals (it_EndLoopNum)) {
					bl_LoopOver = true;
				} else {
					bl_LoopOver = false;
				}
				if (bl_LoopOver && ft_NowFrameTime > ft_TimePerFrame) {
					it_NowFrameNum = it_StartLoopNum;
					ft_NowFrameTime = 0;
					ImageScript.sprite = FirstCartoon [it_NowPlayNum][it_NowFrameNum];
				}
			}
		} else {
			//控制动画播放
			if (ft_NowFrameTime > ft_TimePerFrame && it_NowFrameNum < it_EndLoopNum) {
				// Play-once mode stops at the end frame. bl_PlayOver is never cleared here, so it
				// stays true after the first run.
				it_NowFrameNum++;
				ft_NowFrameTime = 0;
				ImageScript.sprite = FirstCartoon [it_NowPlayNum][it_NowFrameNum];
			} else {
				ft_NowFrameTime += Time.deltaTime;
			}
			if(it_NowFrameNum.Equals(it_EndLoopNum)) {
				bl_PlayOver = true;
			}
			else {
			}
		}
	}
}
