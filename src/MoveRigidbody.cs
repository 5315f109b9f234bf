/*
 * Pulls the Rigidbody toward the cursor with a force on each drag frame. The force is proportional
 * to the distance to the cursor's world point, measured at the body's current screen depth.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MoveRigidbody : MonoBehaviour
{
    #region property
    [SerializeField]
    protected bool bl_FreezeX = false;

    [SerializeField]
    protected bool bl_FreezeY = false;

    [SerializeField]
    protected bool bl_FreezeZ = false;

    protected Vector3 ScreenSpace;
    protected Vector3 Offset;

    [Range(0, 1000)]
    [SerializeField]
    protected float MoveForce = 100f;

    protected Rigidbody ToMove;
    #endregion

    protected virtual void Awake()
    {
        ToMove = gameObject.GetComponent<Rigidbody>();
    }

    protected virtual void OnMouseDrag()
    {
        ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
        Offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z)) - transform.position;
        if (bl_FreezeX)
        {
            Offset.x = 0f;
        }
        if (bl_FreezeY)
        {
            Offset.y = 0f;
        }
        if (bl_FreezeZ)
        {
            Offset.z = 0f;
        }

        // Scaling by mass makes the acceleration independent of mass: Offset (0.5,0,0), MoveForce
        // 100 and mass 2 give a force of (100,0,0) and an acceleration of 50 along x.
        ToMove.AddForce(Offset * MoveForce * ToMove.mass);
    }
}
