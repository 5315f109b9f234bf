/*
 * Pulses the RectTransform's sizeDelta between about its starting size and ft_ScaleSize times that
 * size, using ft_ScaleTime as the factor. Update first turns the direction at the bounds, then
 * applies the factor.
 */
using UnityEngine;


/// <summary>
///  改变对象的大小源类，添加RectTransform
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class UIScale : MonoBehaviour {
    protected RectTransform UIFrom;                                             // 改变RectTransform
    protected Vector2 UIResetSize;                                              // 大小重置
    protected bool bl_ToBig;                                                    // 是否变大

    [Range(0, 10)]
    [SerializeField] protected float ft_ScaleSize = 1.1f;                       // 缩放倍数
    [Range(0, 5)]
    [SerializeField] protected float ft_ScaleSizeSpeed = 0.5f;                  // 缩放速度
    protected float ft_ScaleTime = 1;                                           // 缩放时间


    /// <summary>
    ///  固定写法
    /// </summary>
    #region Function

    protected void Start()
    {
        UIFrom = this.gameObject.GetComponent<RectTransform>();
        UIResetSize = this.UIFrom.sizeDelta;
    }

    protected virtual void Update()
    {
        TimeControl();                                                          // 从大到小
        Scale();                                                                // 大小变化
    }
    #endregion


    protected void RestSize()
    {
        UIFrom.sizeDelta = UIResetSize;
    }

    // 大小变化
    void Scale()
    {
        UIFrom.sizeDelta = UIResetSize * ft_ScaleTime; 
    }

    void TimeControl()
    {
        // Starting at 1 with bl_ToBig false, the factor first dips just under 1, then rises past
        // ft_ScaleSize and falls back; with 1.1 and speed 0.5 one cycle takes about 0.4 seconds.
        if (ft_ScaleTime < 1) bl_ToBig = true;
        if (ft_ScaleTime > ft_ScaleSize) bl_ToBig = false;
        if (bl_ToBig) ft_ScaleTime += Time.deltaTime * ft_ScaleSizeSpeed;
        else ft_ScaleTime -= Time.deltaTime * ft_ScaleSizeSpeed;
    }

}
