/*
 * Extends the landing bounce: once the bounce count is spent, it enables a UIScale taken from the
 * inspector or, if none is set, found on this object or its children in Awake.
 */
using UnityEngine;



/// <summary>
/// 每次变大变小后增加Scale对象
/// </summary>

public class UIMoveTransformPhysicAddScale : UIMoveTransformPhysic
{
    [SerializeField] protected UIScale AddUIScale;                              // 增加的Scale对象

    void Awake()
    {
        AwakeDo();
        if (AddUIScale == null) AddUIScale = this.gameObject.GetComponentInChildren<UIScale>();
    }

    protected override void PhysicMove()
    {
        base.PhysicMove();
        if (it_PhysicTimes > -1)
        { }
        else PhysicAdd();
    }

    protected virtual void PhysicAdd()
    {
        AddUIScale.enabled = true;

    }

}
