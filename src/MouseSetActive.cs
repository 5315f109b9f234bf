/*
 * Extends the standalone input module to show the ToSetActive objects after a period without
 * eligible-for-click drag events, and to hide them when one arrives. Update accumulates frame time
 * while this module's bl_EligibleForClick and that of the TouchSetActive on the same object are
 * both false, and shows the objects once the total passes ft_TimeSet. Each module writes its
 * partner's flags along with its own, so they share one idle state, and with bl_Once set the first
 * eligible event stops both modules.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseSetActive : StandaloneInputModule
{
    #region property
    [SerializeField]
    protected float ft_TimeSet = 1;

    [SerializeField]
    protected GameObject[] ToSetActive;

    public bool bl_EligibleForClick = false;

    protected float ft_Time_NoEligibleForClick = 0;

    protected bool bl_Active = false;

    public bool bl_Once = true;

    public bool bl_Run = true;

    protected TouchSetActive SynchronousTouch;
    #endregion

    protected override void Awake()
    {
        // ProcessDrag and Update read and write this partner on every call.
        SynchronousTouch = gameObject.GetComponent<TouchSetActive>();

        base.Awake();
    }

    protected override void ProcessDrag(PointerEventData pointerEvent)
    {
        if (bl_Run)
        {
            if (pointerEvent.eligibleForClick == false)
            {
                bl_EligibleForClick = false;
                SynchronousTouch.bl_EligibleForClick = false;
            }
            else
            {
                bl_EligibleForClick = true;
                SynchronousTouch.bl_EligibleForClick = true;

                // Only this branch resets the idle timer, so after an eligible event the objects
                // stay hidden for at least ft_TimeSet seconds.
                ft_Time_NoEligibleForClick = 0;
                if (bl_Active)
                {
                    for (int i = 0; i < ToSetActive.Length; i++)
                    {
                        ToSetActive[i].SetActive(false);
                    }
                    bl_Active = false;
                }

                if (bl_Once)
                {
                    //组件的消失一定要在最后执行
                    bl_Run = false;
                    SynchronousTouch.bl_Run = false;
                }
            }
        }

        base.ProcessDrag(pointerEvent);
    }

    protected void Update()
    {
        if (bl_Run)
        {
            if (bl_EligibleForClick == false && SynchronousTouch.bl_EligibleForClick == false)
            {
                // The timer is not reset by non-eligible events; idle time from separate stretches
                // adds up.
                ft_Time_NoEligibleForClick += Time.deltaTime;
            }
            if (bl_Active == false && ft_Time_NoEligibleForClick > ft_TimeSet)
            {
                for (int i = 0; i < ToSetActive.Length; i++)
                {
                    ToSetActive[i].SetActive(true);
                }
                bl_Active = true;
            }
        }
    }
}
