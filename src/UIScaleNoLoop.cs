/*
 * Runs UIScale's pulse only after StartScale is called, for a set number of cycles, then restores
 * the starting size and stops until started again.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
///  UI变大又变小
/// 继承UIScale类
/// </summary>
public class UIScaleNoLoop : UIScale
{
    private bool bl_StartScale;                                                 // 开始标记
    private bool bl_ToBigChange;                                                // 是否变大
    private bool bl_ToSmallChange;                                              // 是否变小
    [SerializeField] protected int it_LoopTime = 2;                             // 次数
    private int it_LoopLeft;                                                    // 本次剩余次数
    
   

    protected override void Update()
    {
        if (bl_StartScale == true)
        {
            LoopTimeControl();                                                  // 变大变小次数
            // Checked again because LoopTimeControl may have just restored the size, and another
            // base update would resize it again in the same frame.
            if (bl_StartScale) base.Update();
        }
    }


    // 次数
    protected void LoopTimeControl()
    {
        if(it_LoopLeft > 0)
        {
            if (bl_ToBig) bl_ToBigChange = true;
            else
            {
                bl_ToBigChange = false;
                bl_ToSmallChange = true;
            }

            // A loop is counted when bl_ToBig turns true after a shrinking frame, which is once
            // per rise from below 1. The flags are read before base.Update, so they lag one frame
            // behind.
            if (bl_ToBigChange == true && bl_ToSmallChange == true)
            {
                it_LoopLeft--;
                bl_ToBigChange = false;
                bl_ToSmallChange = false;
            }
        }
        else
        {
            RestSize();
            bl_StartScale = false;
        }

    }

   


    // 开始变化
    public void StartScale()
    {
        it_LoopLeft = it_LoopTime;
        bl_StartScale = true;
    }

    // 开始变化，传入变化次数
    public void StartScale(int LoopTime)
    {
        it_LoopTime = LoopTime;
        it_LoopLeft = LoopTime;
        bl_StartScale = true;
    }


}
