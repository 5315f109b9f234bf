/*
 * Extends the image carousel so that, on the first frame sprites start rotating, it calls Move
 * once on a UIMove, taken from this object when none is assigned in the Inspector.
 */
using UnityEngine;


public class UILoadWWWToTarget : UILoadWWW
{
    [SerializeField]
    public UIMove UIMoveToTarget;
    private bool bl_StartToTarget = true;
    // Use this for initialization
    void Awake()
    {
        AwakeDo();
        if (UIMoveToTarget == null)
        {
            UIMoveToTarget = this.gameObject.GetComponent<UIMove>();
        }

    }

    void Update()
    {
        UpdateDo();



        if (bl_StartToTarget && bl_ChangeSprite)
        {

            UIMoveToTarget.Move(false, false, 10, 0, 0);
            bl_StartToTarget = false;
        }
    }

}
