/*
 * Adds a landing bounce to UIMoveTransform. Once the object is within 1 unit of the target, it
 * marks arrival and clears bl_Move. From then on, each frame squashes the local Y scale below
 * ft_ScaleSizeY and lets it grow back, counting passes through 1 in it_PhysicTimes until the count
 * drops below 0.
 */
using System;
using UnityEngine;





/// <summary>
/// 添加物理效果的移动
///  当移动到指定位置后停止，有上下晃动，变小，变大，再变小，变大...(ele)--当ele>1时为次数
/// </summary>
public class UIMoveTransformPhysic : UIMoveTransform {
    protected bool bl_MoveArrived;                                              // 是否抵达
    protected bool bl_ToSmall;                                                  // 是否变小

    [Range(0, 0.99f)]
    [SerializeField] protected float ft_ScaleSizeY = 0.9f;                      // 缩小的倍数
    [Range(0, 5)]
    [SerializeField] protected float ft_ScaleSizeSpeed = 0.5f;                  // 缩放的速度
    protected float ft_PhysicTimeY = 1;                                         // 缩放时间
    protected int it_PhysicTimes = 1;                                           // 缩放次数


    void Update()
    {
        UpdateDo();
        if (bl_MoveArrived) PhysicMove();                                       // 抵达后开始物理行为
    }

    protected override void MoveImage()
    {
        base.MoveImage();
        if (UITo != null)
        {
            // 停止移动
            if (Mathf.Abs(Vector2.Distance(UIFrom.anchoredPosition, UITo.anchoredPosition)) < 1)
            {
                bl_MoveArrived = true;
                bl_Move = false;
            }

            // 停止改变大小
            if (UIFrom.sizeDelta.Equals(UITo.sizeDelta)) bl_Scale = false;
        }
    }


    // 物理变换
    protected virtual void PhysicMove()
    {
        if (it_PhysicTimes > -1)                                                // 是否执行物理缩放
        {
            // Trace with the default it_PhysicTimes of 1. The first frame already counts a pass at
            // factor 1 (down to 0). The factor then rises just above 1, shrinks below 0.9 and
            // grows back, counting again (down to -1), after which scaling stops near the original
            // height.
            UIFrom.localScale = new Vector3(UIResetLocalScale.x, UIResetLocalScale.y * ft_PhysicTimeY, UIResetLocalScale.z);
            if (ft_PhysicTimeY > 1) bl_ToSmall = true;
            else if (bl_ToSmall == false)
            {
                if (Mathf.Abs(ft_PhysicTimeY-1) < Time.deltaTime * ft_ScaleSizeSpeed) it_PhysicTimes--;
                ft_PhysicTimeY += Time.deltaTime * ft_ScaleSizeSpeed;

            }

            if (bl_ToSmall)
            {
                ft_PhysicTimeY -= Time.deltaTime * ft_ScaleSizeSpeed;
                if (ft_PhysicTimeY < ft_ScaleSizeY) bl_ToSmall = false;
            }
        }
    }
}
