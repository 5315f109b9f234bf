/*
 * Drives a RectTransform toward a target RectTransform in fixed per-frame steps, optionally
 * spinning it about Z and stepping its size toward the target's size. Awake caches the starting
 * position, rotation, size and local scale for RestUIFrom, and Update runs MoveImage through
 * UpdateDo. MoveImage here never clears bl_Move or bl_Scale, and position follows the target
 * whenever one is set; subclasses add their own stop tests.
 */
using UnityEngine;
using UnityEngine.UI;





/// <summary>
/// Rect Transform 移动类
/// 添加组件RectTransform
/// 
/// 2. 继承自MonoBehaviour -> 移动、缩放大小、旋转移动(一次/每次实例, 每次到达位置后停止)
///			1⃣️ 当开始移动且 bl_Move = true, 
///				1–》bl_Rotate=true旋转到指定原位置和目标位置之间, false为到达目标位置时旋转.
///				2–》bl_Scale=true大小改变到指定原位置和目标位置，false为改变到指定目标位置
/// </summary>



[RequireComponent(typeof(RectTransform))]
public class UIMoveTransform : MonoBehaviour {
	protected RectTransform UIFrom;														// 自身RectTransform
	[SerializeField] protected RectTransform UITo;										// 目标RectTransform
	protected Vector2 UIResetPosition;													// 位置重置
	protected Quaternion UIResetRotation;												// 旋转重置
	protected Vector2 UIResetSize;														// 大小重置
    protected Vector3 UIResetLocalScale;                                                // 缩放重置

    [SerializeField] public bool bl_Move;												// 是否开始移动
	[SerializeField] public bool bl_Rotate{get;set;}									// 是否旋转
	[SerializeField] public bool bl_Scale{get;set;}										// 是否改变缩放

	
	[Range(0,1000)]
	[SerializeField] protected float ft_MoveSpeed = 3;									// 移动速度
	[Range(0,1000)]
	[SerializeField] protected float ft_RotateSpeed = 100;								// 旋转角度
	[Range(0,50)]
	[SerializeField] protected float ft_SizeSpeed = 3;									// 大小速度




	/// <summary>
	/// Subclasses with their own Awake, such as UIMoveTransformPhysicAddScale, call AwakeDo
	/// directly.
	/// </summary>
	private void Awake()
	{
        AwakeDo();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateDo();
	}

	

    // 加载
    protected void AwakeDo()
    {
        UIFrom = this.gameObject.GetComponent<RectTransform>();                     // 获取自身RectTransform
        UIResetPosition = this.UIFrom.anchoredPosition;                             // 自身初始位置
        UIResetRotation = UIFrom.rotation;                                          // 自身初始旋转
        UIResetSize = this.UIFrom.sizeDelta;                                        // 自身初始大小
        UIResetLocalScale = UIFrom.localScale;                                      // 自身初始缩放
    }


    // 更新
	protected void UpdateDo()
	{ 
		MoveImage();
	}
    
	// 设置开始移动
	public void SetMove(bool move)																// 设置移动
	{
		bl_Move = move;
	}

	// 获取是否开始移动
	public bool GetMove()																		// 获取是否移动中
	{
		return bl_Move;
	}



	/// <summary>
	/// Each Move overload sets bl_Move and both flags; the longer ones also keep a new target or
	/// new speeds for later moves.
	/// </summary>
	public void Move()                                                                          // 旋转、缩放和移动同时进行
	{
		bl_Move = true;
        bl_Rotate = true;
        bl_Scale = true; 
	}

	public void Move(bool rotate, bool scale)                                                   // 修改了旋转和缩放
	{
		bl_Move = true;
		bl_Rotate = rotate;
		bl_Scale = scale;
	}

	public void Move(bool rotate, bool scale , RectTransform target)                            // 修改目标位置同上
	{
		UITo = target;
		bl_Move = true;
		bl_Rotate = rotate;
		bl_Scale = scale;
	}

	public void Move(bool rotate, bool scale ,float MoveSpeed, float RotateSpeed, float SizeSpeed)     //修改速度同上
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


	// 设置和获取移动目标
	public void SetTarget(RectTransform target)
	{
		UITo = target;
	}

    public RectTransform GetTarget()
    {
        return UITo;
    }

	// 重置自身
	public void RestUIFrom()
	{
		// Local scale is restored as well, because UIMoveTransformPhysic changes it for its
		// bounce.
		bl_Move = false;
		bl_Rotate = false;
		bl_Scale = false;
		UIFrom.anchoredPosition = UIResetPosition; 
		UIFrom.rotation = UIResetRotation; 
		UIFrom.sizeDelta = UIResetSize;  
		UIFrom.localScale = UIResetLocalScale;
	}


    // 移动
    protected virtual void MoveImage()
	{
        if (UITo != null)
        {
            // MoveTowards takes ft_MoveSpeed as the largest step per frame, not per second: speed
            // 3 moves 3 units every frame. This line runs regardless of bl_Move.
            UIFrom.anchoredPosition = Vector2.MoveTowards(UIFrom.anchoredPosition, UITo.anchoredPosition, ft_MoveSpeed); // 移动

            if (bl_Rotate) UIFrom.Rotate(Vector3.forward * ft_RotateSpeed * Time.deltaTime);                                        // 旋转

            // Size moves at most ft_SizeSpeed units per frame toward the target size, measured as
            // vector distance.
            if (bl_Scale) UIFrom.sizeDelta = Vector2.MoveTowards(UIFrom.sizeDelta, UITo.sizeDelta, ft_SizeSpeed);                   // 改变大小

            // 停止旋转
            if (!bl_Move) 
			{
				// Spinning stops only after bl_Move has been cleared, for example by a subclass or
				// SetMove(false), and then only once the world Z angle is within one frame's
				// rotation step of the target's.
				if (Mathf.Abs(UIFrom.rotation.eulerAngles.z - UITo.rotation.eulerAngles.z) < ft_RotateSpeed * Time.deltaTime)	bl_Rotate = false;
			}

        }
	}
}
