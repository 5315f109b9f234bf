using UnityEngine;
using UnityEngine.UI;





/// <summary>
/// Image移动类
/// 继承自UIMove类:
/// 			  1⃣️ 当开始移动且 bl_Move = true, 
///				2.Image图标颜色变化
/// </summary>



[RequireComponent(typeof(Image))]
public class UIMoveImage : UIMove {
    protected Image ImageToMove;		                                    // Image图片
    [SerializeField] protected Color StartColor = new Color(1, 1, 1, 0);	// 初始颜色
    [SerializeField] protected Color EndColor = Color.white;		        // 目标颜色
    protected float ft_ColorTime;										    // 颜色改变时间
	
	
	protected override void Start()
    {
		// Color is set before base.Start so the image shows StartColor from the first frame.
		ImageToMove = this.gameObject.GetComponent<Image>();                // 获取Image类型组件
		ImageToMove.color = StartColor;		                                // Image到初始颜色
		base.Start();
	}

    // Update is called once per frame
    protected override void Update () {
		base.Update();
		ColorChangeTime();													// 颜色改变
		ColorTime();														// 开始时间

	}
	

	// 开始时间
	void ColorTime()
	{
		// 间隔时间
		if(ft_ColorTime <= 1 && bl_Move) ft_ColorTime = Mathf.Min(ft_ColorTime + Time.deltaTime, 1);
	}

	// 颜色变化
	void ColorChangeTime ()   
	{

        // 颜色变化
        if (ft_ColorTime <= 1)
        {
            // ft_ColorTime is used directly as the lerp factor, so the fade takes one second
            // regardless of move speed.
            ImageToMove.color = Color.Lerp(StartColor, EndColor, ft_ColorTime);     
        }
    }

}
