/*
 * Each frame, a brake mark checks whether its parent's parent is gone, and once it is, schedules
 * its own destruction after ft_PersistTime seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 刪除使用者消失之後的煞車痕
/// </summary>
public class SkidTrail : MonoBehaviour {
    [SerializeField]
    private float ft_PersistTime;//刪除時間
    IEnumerator Start()
    {
        while (true)
        {
            yield return null;
            if (transform.parent.parent == null)
            {
                Destroy(this.gameObject, ft_PersistTime);
            }
        }
    }
}
