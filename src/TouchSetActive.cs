/*
 * Mirrors MouseSetActive for the touch input module, with a 5 second default delay. The
 * ToSetActive objects are shown once this module's bl_EligibleForClick and that of the
 * MouseSetActive on the same object have both been false for more than ft_TimeSet seconds in
 * total, and hidden when an eligible drag event arrives. Each module sets its partner's flags
 * along with its own, and with bl_Once both stop after the first eligible event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchSetActive : TouchInputModule
{
    #region property
    [SerializeField]
    protected float ft_TimeSet = 5;

    [SerializeField]
    protected GameObject[] ToSetActive;

    public bool bl_EligibleForClick = false;

    protected float ft_Time_NoEligibleForClick = 0;

    protected bool bl_Active = false;

    public bool bl_Once = true;

    public bool bl_Run = true;

    protected MouseSetActive SynchronousMouse;
    #endregion

    protected override void Awake()
    {
        // ProcessDrag and Update read and write this partner on every call.
        SynchronousMouse = gameObject.GetComponent<MouseSetActive>();

        base.Awake();
    }

    protected override void ProcessDrag(PointerEventData pointerEvent)
    {
        if (bl_Run)
        {
            if (pointerEvent.eligibleForClick == false)
            {
                bl_EligibleForClick = false;
                SynchronousMouse.bl_EligibleForClick = false;
            }
            else
            {
                bl_EligibleForClick = true;
                SynchronousMouse.bl_EligibleForClick = true;

                // Only this branch resets the idle timer, so the objects stay hidden for at least
                // ft_TimeSet seconds afterwards.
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
                    SynchronousMouse.bl_Run = false;
                }
            }
        }

        base.ProcessDrag(pointerEvent);
    }

    protected void Update()
    {
        if (bl_Run)
        {
            // Both modules' flags must be clear for idle time to build up, and the timer keeps its
            // total across separate idle stretches.
            if (bl_EligibleForClick == false && SynchronousMouse.bl_EligibleForClick == false)
            {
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
