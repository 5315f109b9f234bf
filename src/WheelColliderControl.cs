/*
 * Tracks whether this collider touches an object tagged GroundTag, setting the flag on trigger
 * enter and clearing it on trigger exit; other scripts read or overwrite it through TouchGround.
 */
using UnityEngine;

/// <summary>
/// 檢查輪胎是否碰觸到指定的物件
/// </summary>
[RequireComponent(typeof(Collider))]
public class WheelColliderControl : MonoBehaviour {

    [SerializeField]
    protected string GroundTag = "Ground";
    protected bool bl_TouchGround;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals(GroundTag)){
            bl_TouchGround = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Any exit from a ground-tagged object clears the flag, even if another ground object is
        // still being touched.
        if (other.tag.Equals(GroundTag))
        {
            bl_TouchGround = false;
        }
    }
    public bool TouchGround
    {
        get { return bl_TouchGround; }
        set { bl_TouchGround = value; }
    }
}
