/*
 * Spawns copies of the NewObject prefab at NewPos's position and rotation, once per mouse press,
 * once per frame while dragging, or on demand through New.
 */
using UnityEngine;

public class ClickNew : MonoBehaviour
{
    #region property
    [SerializeField]
    protected GameObject NewObject;

    [SerializeField]
    protected Transform NewPos;
    #endregion

    protected virtual void OnMouseDown()
    {
        Instantiate(NewObject, NewPos.position, NewPos.rotation);
    }

    protected virtual void OnMouseDrag()
    {
        Instantiate(NewObject, NewPos.position, NewPos.rotation);
    }

    public void New()
    {
        Instantiate(NewObject, NewPos.position, NewPos.rotation);
    }

    public void New(int count)
    {
        // A count of zero or less spawns nothing.
        for (int i = 0; i < count; i++)
        {
            Instantiate(NewObject, NewPos.position, NewPos.rotation);
        }
    }
}
