/*
 * Limits the inherited press and drag spawning to one spawn per 1/it_NumPerSecond seconds of
 * accumulated frame time.
 */
using UnityEngine;

public class ClickNewLimit : ClickNew
{
    #region property
    [SerializeField]
    protected int it_NumPerSecond;

    protected float ft_NumPerSecond;

    protected float ft_WaiteTime;

    /// <summary>
    /// 是否可以新建一个物体
    /// </summary>
    protected bool bl_CanNew = false;
    #endregion

    public void Start()
    {
        // Example: 4 gives a 0.25 s interval; 0 gives float infinity, so no spawn is ever armed.
        ft_NumPerSecond = 1f / it_NumPerSecond;
    }

    protected override void OnMouseDown()
    {
        if (bl_CanNew)
        {
            base.OnMouseDown();
            bl_CanNew = false;
        }
        else
        {
            // Calls that do not spawn add frame time and arm bl_CanNew once past the interval; the
            // next call then spawns, so arming and spawning take separate calls.
            ft_WaiteTime += Time.deltaTime;
            if (ft_WaiteTime > ft_NumPerSecond)
            {
                bl_CanNew = true;
                ft_WaiteTime = 0;
            }
        }
    }

    protected override void OnMouseDrag()
    {
        if (bl_CanNew)
        {
            base.OnMouseDrag();
            bl_CanNew = false;
        }
        else
        {
            ft_WaiteTime += Time.deltaTime;
            if (ft_WaiteTime > ft_NumPerSecond)
            {
                bl_CanNew = true;
                ft_WaiteTime = 0;
            }
        }
    }
}
