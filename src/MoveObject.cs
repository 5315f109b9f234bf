/*
 * Drags the object with the mouse so the grabbed point stays under the cursor at the object's
 * original screen depth, and skips movement along any frozen world axis.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class MoveObject : MonoBehaviour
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
    #endregion

    protected void OnMouseDown()
    {
        ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
        // Example: an object at (0,0,5) with the cursor's world point at (1,0,5) gives Offset
        // (-1,0,0); a cursor later at (3,0,5) puts the target at (2,0,5), a move of (2,0,0).
        Offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
    }

    protected void OnMouseDrag()
    {
        Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + Offset;
        Vector3 ToMove = curPosition - transform.position;
        if (bl_FreezeX)
        {
            ToMove.x = 0f;
        }
        if (bl_FreezeY)
        {
            ToMove.y = 0f;
        }
        if (bl_FreezeZ)
        {
            ToMove.z = 0f;
        }

        transform.Translate(ToMove, Space.World);
    }
}
