/*
 * Spins a RectTransform each frame about its local Y axis, its local Z axis, or both, as the flags
 * set in the inspector or through SetRotateY and SetRotateZ allow. Z rotation is either continuous
 * or a swing between plus and minus LimitRotateZ degrees.
 */
using System;
using UnityEngine;




/// <summary>
///  UI旋转, 类型AddComponet中添加RectTransform
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class UIRotate : MonoBehaviour {

    public bool bl_RotateY;                                                     // 是否绕Y轴旋转
    public bool bl_RotateZ;                                                     // 是否绕Z轴旋转
    public bool bl_LimitZ;                                                      // Z轴是否折返摇摆
    private bool bl_RotateZFrom;                                                // Z轴摇摆方向
    protected RectTransform UIFrom;                                             // 旋转对象
    protected Vector2 UIResetPosition;                                          // 初始化位置
    protected Quaternion UIResetRotation;                                       // 初始化旋转角度
    protected Vector2 UIResetSize;                                              // 初始化大小

    [Range(0, 1000)]
    [SerializeField] protected float ft_RotateSpeedY = 100;                     // Y轴旋转速度
    [Range(0, 1000)]
    [SerializeField] protected float ft_RotateSpeedZ = 100;                     // Z轴旋转速度
	[Range(0, 180)]
	[SerializeField] protected float LimitRotateZ = 30;                         // Z轴摇摆限制

	// Use this for initialization
	void Start () {
        UIFrom = this.gameObject.GetComponent<RectTransform>();
        UIResetPosition = this.UIFrom.anchoredPosition;
        UIResetRotation = UIFrom.rotation;
        UIResetSize = this.UIFrom.sizeDelta;
    }
	
	// Update is called once per frame
	void Update ()
    {
        RotateY();
        RotateZ();
	}


    // 以本机Y轴为轴，自身旋转
    void RotateY()
    {
        if (bl_RotateY)
        {
            UIFrom.Rotate(Vector3.up, ft_RotateSpeedY * Time.deltaTime);
        }
    }

	// 以本机Z轴为轴，自身旋转
	void RotateZ()
	{
        // 折返摇摆
		if (bl_RotateZ )
        {
            if (bl_LimitZ)
            {

                // World Euler Z reads 0 to 360, so negative tilts appear above 180. With a limit
                // of 30, swinging the negative way past 330 turns the motion positive, and passing
                // 30 the positive way turns it negative. The first swing is negative because the
                // flag starts false.
                if (UIFrom.eulerAngles.z < 360 - LimitRotateZ)
                {
                    if (UIFrom.eulerAngles.z > 180 && bl_RotateZFrom == false) bl_RotateZFrom = true;
                }
                if (UIFrom.eulerAngles.z > LimitRotateZ)
                {
                    if (UIFrom.eulerAngles.z < 180 && bl_RotateZFrom == true) bl_RotateZFrom = false;
                }
               
                if(bl_RotateZFrom) UIFrom.Rotate(Vector3.forward, ft_RotateSpeedZ * Time.deltaTime);    
                else UIFrom.Rotate(Vector3.forward, -ft_RotateSpeedZ * Time.deltaTime);   
            }
            else UIFrom.Rotate(Vector3.forward, ft_RotateSpeedZ * Time.deltaTime);                      // 普通旋转
        }
    }


    // 设置开始旋转
    public void SetRotateY(bool rotate)
    {
        bl_RotateY = rotate;
    }

    /// <summary>
    /// Leaves bl_LimitZ alone, so a swing turned on earlier stays on.
    /// </summary>
    public void SetRotateZ(bool rotate)
    {
        bl_RotateZ = rotate;
    }

    // 设置开始旋转, limitZ为角度 ≤ 180
    public void SetRotateZ(bool rotate, float limitZ)
    {
        bl_RotateZ = rotate;
        // A limit outside 0 to 180 leaves the old limit and swing setting as they were, while the
        // rotate flag is still set.
        if (limitZ >= 0 && limitZ <= 180)
        {
            LimitRotateZ = limitZ;
            bl_LimitZ = true;
        }
    }
}
