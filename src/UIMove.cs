/*
 * Eases a RectTransform toward a target RectTransform every frame, optionally spinning it about Z
 * and resizing it toward the target's size. Start caches the starting position, rotation and size
 * for RestUIFrom, and adds an AudioSource when a move clip is set. The Move overloads and SetMove
 * set the flags that MoveImage reads from Update through UpdateDo, and MoveImage clears each flag
 * on its own stop test.
 */
using System;
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// UIMove类: 1.继承自MonoBehaviour -> UI移动, 修改UIFrom的位置、旋转和大小, 当开始移动时, bl_Move = true.
/// 2. 继承自MonoBehaviour -> UI移动, 移动、缩放大小、旋转移动(一次/每次实例, 每次到达位置后停止)
///			1⃣️ 当开始移动且 bl_Move = true, 
///				1–》bl_Rotate=true旋转到指定原位置和目标位置之间, false为到达目标位置时旋转.
///				2–》bl_Scale=true大小改变到指定原位置和目标位置，false为改变到指定目标位置
/// </summary>

[RequireComponent(typeof(RectTransform))]
public class UIMove : MonoBehaviour 
{
	protected RectTransform UIFrom;												// 自身RectTransform
    [SerializeField] protected RectTransform UITo;								// 目标RectTransform
    protected Vector2 UIResetPosition;											// 位置重置
    protected Quaternion UIResetRotation;										// 旋转重置
    protected Vector2 UIResetSize;												// 大小重置

    [SerializeField] public bool bl_Move;										// 是否开始移动
	[SerializeField] public bool bl_Rotate { get; set;}							// 是否旋转
	[SerializeField] public bool bl_Scale { get; set;}							// 是否改变缩放
	
	[Range(0, 50)]
	[SerializeField] protected float ft_MoveSpeed = 3;							// 移动速度
	[Range( 0, 1000)]
	[SerializeField] protected float ft_RotateSpeed = 100;						// 旋转角度
	[Range(0, 50)]
	[SerializeField] protected float ft_SizeSpeed = 3;							// 大小速度
	[SerializeField] protected AudioClip MoveMusic;		                        // 移动是音效
	private AudioSource	AudioSourceMove;                                        // 音效组件




	/// <summary>
	/// RestUIFrom needs the values cached here, so it works only after Start has run.
	/// </summary>
	protected virtual void Start()
	{

        if (MoveMusic != null)                                                  // 添加音效组件
        {
            AudioSourceMove = this.gameObject.AddComponent<AudioSource>();
            AudioSourceMove.clip = MoveMusic;
        }

        UIFrom = this.gameObject.GetComponent<RectTransform>();					// 获取自身RectTransform
        UIResetPosition = this.UIFrom.anchoredPosition;							// 自身初始位置
        UIResetRotation = UIFrom.rotation;										// 自身初始旋转
        UIResetSize = this.UIFrom.sizeDelta;									// 自身初始大小
    }
	protected virtual void Update()
	{
		UpdateDo();
	}


	

    protected void UpdateDo()
	{ 
		MoveImage();
	}




    // 获取设置是否开始移动
    public void SetMove(bool move)                                              // 设置移动，无修改旋转和缩放
    {
        bl_Move = move;
    }

    public bool GetMove()                                                       // 是否移动中
    {
        return bl_Move;
    }

    /// <summary>
    /// Each Move overload starts moving and sets both flags; the longer ones also replace the
    /// target or the three speeds, which then stay in place for later moves.
    /// </summary>
    public void Move()                                                          // 旋转、缩放和移动同时进行
    {
        bl_Move = true;
        bl_Rotate = true;
        bl_Scale = true; 
    }

    public void Move(bool rotate, bool scale)                                   // 修改了旋转和缩放
    {
        bl_Move = true;
        bl_Rotate = rotate;
        bl_Scale = scale;
    }

    public void Move(bool rotate, bool scale, RectTransform target)             // 修改目标位置同上
    {
        UITo = target;
        bl_Move = true;
        bl_Rotate = rotate;
        bl_Scale = scale;
    }

    public void Move(bool rotate, bool scale, float MoveSpeed, float RotateSpeed, float SizeSpeed)     //修改速度同上
    {
        ft_MoveSpeed = MoveSpeed;
        ft_RotateSpeed = RotateSpeed;
        ft_SizeSpeed = SizeSpeed;
        bl_Move = true;
        bl_Rotate = rotate;
        bl_Scale = scale;
    }

    public void Move(bool rotate, bool scale, RectTransform target, float MoveSpeed, float RotateSpeed, float SizeSpeed)    // 修改位置和速度同上
    {
        UITo = target;
        ft_MoveSpeed = MoveSpeed;
        ft_RotateSpeed = RotateSpeed;
        ft_SizeSpeed = SizeSpeed;
        bl_Move = true;
        bl_Rotate = rotate;
        bl_Scale = scale;
    }


	
	// 设置移动目标
	public void SetTarget(RectTransform target)
	{
		UITo = target;
	}

    public RectTransform GetTarget()
    {
        return UITo;
    }


    // 移动
    protected virtual void MoveImage()
	{
        if (UITo != null)
        {
           // Lerp with t = speed * deltaTime covers that share of the remaining gap each frame, so
           // speed 3 at 60 fps closes 5% per frame. Vector2.Lerp clamps t at 1, so a long frame
           // lands exactly on the target.
           if(bl_Move) UIFrom.anchoredPosition = Vector2.Lerp(UIFrom.anchoredPosition, UITo.anchoredPosition, ft_MoveSpeed * Time.deltaTime);    // 移动
           // Spinning is a steady ft_RotateSpeed degrees per second about Z, not a turn toward the
           // target, and only the check further down ends it.
           if (bl_Rotate) UIFrom.Rotate(Vector3.forward * ft_RotateSpeed * Time.deltaTime);                                                                   // 旋转
           // Size follows whenever bl_Scale is set, whatever bl_Move is. Vector2.Equals compares
           // exactly, so bl_Scale is cleared below only when the sizes match exactly.
           if (bl_Scale) UIFrom.sizeDelta = Vector2.Lerp(UIFrom.sizeDelta, UITo.sizeDelta, ft_SizeSpeed * Time.deltaTime);                                    // 大小

		   // 停止移动
		   if (Mathf.Abs(Vector2.Distance(UIFrom.anchoredPosition, UITo.anchoredPosition)) < 1) bl_Move = false;     

			// 停止旋转
			if (!bl_Move) 
			{
				// After moving stops, spinning ends once the world Z angle is within one frame's
				// step of the target's; at 100 degrees per second and 60 fps that is about 1.67
				// degrees.
				if (Mathf.Abs(UIFrom.rotation.eulerAngles.z - UITo.rotation.eulerAngles.z) < ft_RotateSpeed * Time.deltaTime)	bl_Rotate = false;
			}

		   // 停止改变大小
            
            if (UIFrom.sizeDelta.Equals(UITo.sizeDelta)) bl_Scale = false;

        }
	}


    // 播放音效
    public void PlayMoveMusic()
    {
        // Plays only when a clip was set at Start and it is not already playing.
        if (AudioSourceMove != null && !AudioSourceMove.isPlaying) AudioSourceMove.Play();
    }

    // 重置
	public void RestUIFrom()
	{
		// Clearing the flags first keeps MoveImage from pulling the restored pose back toward the
		// target on the next frame.
		bl_Move = false;
		bl_Rotate = false;
		bl_Scale = false;
		UIFrom.anchoredPosition = UIResetPosition;
		UIFrom.rotation = UIResetRotation;
		UIFrom.sizeDelta = UIResetSize;
	}



}
