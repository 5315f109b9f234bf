/*
 * Static helpers that raycast from the first touch, or from the mouse while the left button is
 * held. They report whether a tagged collider was hit, or how a hit on a tagged surface lies
 * relative to a transform on the XZ plane. PointLOrR gives the side of a point relative to a line,
 * and the turn-factor methods combine that side with the sine of the unsigned angle to the hit.
 * With no touch, no held button or no tagged hit, each query returns false or 0, so a miss reads
 * the same as a target straight ahead.
 */
using UnityEngine;

public class Point : MonoBehaviour
{

    public static bool PointHit(Camera MainCamera, string HitTag)
    {
        RaycastHit[] hits;

        // A touch takes priority over the mouse, and only the first touch is used.
        if (Input.touchCount > 0)
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.GetTouch(0).position));
        }
        else if (Input.GetMouseButton(0))
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.mousePosition));
        }
        else
        {
            return false;
        }

        // Hits without a matching tag fall through to false.
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            // Any tagged collider along the ray counts, not only the nearest one.
            if (hit.transform.CompareTag(HitTag))
                return true;
        }

        return false;
    }

    /// <summary>
    /// 点在线段左边返回1，右边返回-1，线上返回0
    /// </summary>
    /// <param name="PointStart">线段起始点</param>
    /// <param name="PointEnd">线段结束点</param>
    /// <param name="PointOut">测试点</param>
    /// <returns>返回点的方向</returns>
    public static int PointLOrR(Vector2 PointStart, Vector2 PointEnd, Vector2 PointOut)
    {
        float vLineX = PointEnd.x - PointStart.x;
        float vLineY = PointEnd.y - PointStart.y;
        float vHitX = PointOut.x - PointStart.x;
        float vHitY = PointOut.y - PointStart.y;

        // This is the z part of the 2D cross product of the line direction and the vector to the
        // point. Example: Start (0,0), End (0,1), Out (-1,0) give 0*0 - 1*(-1) = 1 and return -1;
        // Out (1,0) gives -1 and returns 1; collinear points give 0.
        float vFactor = vLineX * vHitY - vLineY * vHitX;/*  叉乘   */

        // A positive cross product returns -1 and a negative one returns 1, the opposite of the
        // raw sign.
        if (vFactor > 0)
            return -1;

        if (vFactor < 0)
            return 1;

        return 0;
    }

    /// <summary>
    /// 获得点击位置和某个东西的相对角度
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地图的标签</param>
    /// <param name="RelativePos">参照位置</param>
    /// <returns>返回对应角度</returns>
    public static float RayAngleRelative(Camera MainCamera, string ClickGroundTag, Transform RelativePos)
    {
        // Position and forward are projected onto the XZ plane by dropping y. Forward is not
        // renormalized, which Vector2.Angle does not need.
        Vector2 position = new Vector2(RelativePos.position.x, RelativePos.position.z);
        Vector2 forward = new Vector2(RelativePos.forward.x, RelativePos.forward.z);
        RaycastHit[] hits;

        if (Input.touchCount > 0)
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.GetTouch(0).position));
        }
        else if (Input.GetMouseButton(0))
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.mousePosition));
        }
        else
        {
            return 0f;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            // The first matching entry in the returned array is used, and later tagged hits are
            // ignored.
            if (hit.transform.CompareTag(ClickGroundTag))
            {
                Vector2 hitPoint = new Vector2(hit.point.x, hit.point.z);
                Vector2 toHit = hitPoint - position;
                toHit.Normalize();

                // The angle is unsigned, from 0 to 180 degrees, so a target 30 degrees to either
                // side returns 30.
                return Vector2.Angle(forward, toHit);
            }
        }

        return 0f;
    }

    /// <summary>
    /// 获得点击位置和某个东西的相对角度
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地图的标签</param>
    /// <param name="RelativePos">参照位置</param>
    /// <returns>返回对应角度</returns>
    public static float RayAngleRelative(Camera MainCamera, string ClickGroundTag, Transform RelativePos, out Vector2 Target)
    {
        // Target stays zero when there is no input or no tagged hit.
        Target = Vector2.zero;
        Vector2 position = new Vector2(RelativePos.position.x, RelativePos.position.z);
        Vector2 forward = new Vector2(RelativePos.forward.x, RelativePos.forward.z);
        RaycastHit[] hits;

        if (Input.touchCount > 0)
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.GetTouch(0).position));
        }
        else if (Input.GetMouseButton(0))
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.mousePosition));
        }
        else
        {
            return 0f;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            if (hit.transform.CompareTag(ClickGroundTag))
            {
                Vector2 hitPoint = new Vector2(hit.point.x, hit.point.z);
                // Target receives the unit direction on the XZ plane from the transform to the
                // hit.
                Target = hitPoint - position;
                Target.Normalize();

                return Vector2.Angle(forward, Target);
            }
        }

        return 0f;
    }

    /// <summary>
    /// 获得点击位置和某个东西的相对转向量
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地图的标签</param>
    /// <param name="RelativePos">参照位置</param>
    /// <returns>返回对应转向量</returns>
    public static float RayTurnFactorRelative(Camera MainCamera, string ClickGroundTag, Transform RelativePos)
    {
        // Repeats RayAngleRelative's raycast and angle, then signs the result by side.
        Vector2 position = new Vector2(RelativePos.position.x, RelativePos.position.z);
        Vector2 forward = new Vector2(RelativePos.forward.x, RelativePos.forward.z);
        RaycastHit[] hits;

        if (Input.touchCount > 0)
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.GetTouch(0).position));
        }
        else if (Input.GetMouseButton(0))
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.mousePosition));
        }
        else
        {
            return 0f;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            if (hit.transform.CompareTag(ClickGroundTag))
            {
                Vector2 hitPoint = new Vector2(hit.point.x, hit.point.z);
                Vector2 toHit = hitPoint - position;
                toHit.Normalize();

                float angle = Vector2.Angle(forward, toHit);

                // Side times sine gives a signed value in -1..1. Example: a hit 90 degrees to the
                // +x side of a +z heading gives 1 * sin 90 = 1, and one 30 degrees to the -x side
                // gives -1 * 0.5 = -0.5. A hit directly behind gives sin 180 = 0, the same as
                // straight ahead.
                return PointLOrR(position, position + forward, hitPoint) * Mathf.Sin(angle * Mathf.Deg2Rad);
            }
        }

        return 0f;
    }

    /// <summary>
    /// 获得点击位置和某个东西的相对转向量
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地图的标签</param>
    /// <param name="RelativePos">参照位置</param>
    /// <returns>返回对应转向量</returns>
    public static float RayTurnFactorRelative(Camera MainCamera, string ClickGroundTag, Transform RelativePos, out Vector2 Target)
    {
        Target = Vector2.zero;
        Vector2 position = new Vector2(RelativePos.position.x, RelativePos.position.z);
        Vector2 forward = new Vector2(RelativePos.forward.x, RelativePos.forward.z);
        RaycastHit[] hits;

        if (Input.touchCount > 0)
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.GetTouch(0).position));
        }
        else if (Input.GetMouseButton(0))
        {
            hits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.mousePosition));
        }
        else
        {
            return 0f;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            if (hit.transform.CompareTag(ClickGroundTag))
            {
                Vector2 hitPoint = new Vector2(hit.point.x, hit.point.z);
                Target = hitPoint - position;
                Target.Normalize();

                float angle = Vector2.Angle(forward, Target);

                // Returns the same value as the overload without Target, and also passes out the
                // unit direction to the hit.
                return PointLOrR(position, position + forward, hitPoint) * Mathf.Sin(angle * Mathf.Deg2Rad);
            }
        }

        return 0f;
    }
}
