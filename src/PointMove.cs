/*
 * Moves the object each physics step toward the point where ground tagged PointToTag is touched or
 * clicked. It turns about world up by an amount derived from the signed turn factor, then drives
 * forward while input is held. FixedUpdate rotates, moves, then calls CalculateSpeed, so each step
 * uses the speeds from the previous step, and the first step runs with both speeds at zero.
 * Derived classes change the speeds by overriding CalculateMoveSpeed and CalculateRotateSpeed.
 */
using UnityEngine;

public class PointMove : Point
{
    #region property
    [SerializeField]
    protected string PointToTag = "Ground";

    /// <summary>
    /// 移动的最大速度
    /// </summary>
    [SerializeField, Range(0, 30)]
    protected float ft_MoveMaxSpeed = 10f;

    /// <summary>
    /// 转向的最大速度
    /// </summary>
    [SerializeField, Range(1, 10)]
    protected float ft_RotateMaxSpeed = 3f;

    protected Camera MainCamera;

    /// <summary>
    /// 用于计算的移动速度
    /// </summary>
    protected float ft_MoveSpeed;
    /// <summary>
    /// 用于计算的转向速度
    /// </summary>
    protected float ft_RotateSpeed;
    /// <summary>
    /// 每次移动变化的角度
    /// </summary>
    protected float ft_RotateAngle;
    /// <summary>
    /// 移动目标
    /// </summary>
    protected Vector2 PointTarget;
    #endregion

    protected virtual void Awake()
    {
        // Needs an active object tagged MainCamera that carries a Camera; the lookup happens once.
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    protected virtual void FixedUpdate()
    {
        // Writes the turn factor into ft_RotateAngle and the unit direction to the hit into
        // PointTarget; both become zero without input or a tagged hit.
        RotateForward(MainCamera, PointToTag, gameObject.transform, ft_RotateSpeed, out ft_RotateAngle, out PointTarget);
        MoveToPoint(gameObject.transform, ft_MoveSpeed);

        CalculateSpeed();
    }

    /// <summary>
    /// 面向点击的位置移动
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地面标签</param>
    /// <param name="RelativePos">相对物体</param>
    /// <param name="Target">目标的方向</param>
    public static void RotateForward(Camera MainCamera, string ClickGroundTag, Transform RelativePos, out Vector2 Target)
    {
        // Uses the turn factor directly as degrees, so a call turns at most 1 degree. A positive
        // angle about Vector3.up swings a +z heading toward +x, the side where the factor is
        // positive, so the object turns toward the hit.
        RelativePos.Rotate(Vector3.up, RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos, out Target));
    }

    /// <summary>
    /// 面向点击的位置移动
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地面标签</param>
    /// <param name="RelativePos">相对物体</param>
    public static void RotateForward(Camera MainCamera, string ClickGroundTag, Transform RelativePos)
    {
        RelativePos.Rotate(Vector3.up, RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos));
    }

    /// <summary>
    /// 面向点击的位置移动
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地面标签</param>
    /// <param name="RelativePos">相对物体</param>
    /// <param name="RotateSpeed">转动速度</param>
    public static void RotateForward(Camera MainCamera, string ClickGroundTag, Transform RelativePos, float RotateSpeed)
    {
        // Lerp(f, s*f, |f|) equals f + (s-1)*f*|f|. With s = 3, f = 0.5 turns 1 degree, f = 1
        // turns 3 and f = 0.1 turns 0.12, so wide turns approach s*f. This overload raycasts three
        // times per call.
        RelativePos.Rotate(Vector3.up, Mathf.Lerp(RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos),
            RotateSpeed * RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos),
            Mathf.Abs(RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos))));
    }

    /// <summary>
    /// 面向点击的位置移动
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地面标签</param>
    /// <param name="RelativePos">相对物体</param>
    /// <param name="RotateSpeed">转动速度</param>
    /// <param name="RotateAngle">转动方向</param>
    public static void RotateForward(Camera MainCamera, string ClickGroundTag, Transform RelativePos, float RotateSpeed, out float RotateAngle)
    {
        // RotateAngle receives the turn factor, not the degrees actually applied.
        RotateAngle = RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos);
        RelativePos.Rotate(Vector3.up, Mathf.Lerp(RotateAngle,
            RotateSpeed * RotateAngle,
            Mathf.Abs(RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos))));
    }

    /// <summary>
    /// 面向点击的位置移动
    /// </summary>
    /// <param name="MainCamera">主相机</param>
    /// <param name="ClickGroundTag">地面标签</param>
    /// <param name="RelativePos">相对物体</param>
    /// <param name="RotateSpeed">转动速度</param>
    /// <param name="RotateAngle">转动方向</param>
    /// <param name="Target">目标的方向</param>
    public static void RotateForward(Camera MainCamera, string ClickGroundTag, Transform RelativePos, float RotateSpeed, out float RotateAngle, out Vector2 Target)
    {
        // Target comes from the first raycast, and the Lerp weight comes from a second one.
        RotateAngle = RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos, out Target);
        RelativePos.Rotate(Vector3.up, Mathf.Lerp(RotateAngle,
            RotateSpeed * RotateAngle,
            Mathf.Abs(RayTurnFactorRelative(MainCamera, ClickGroundTag, RelativePos))));
    }

    /// <summary>
    /// 朝向前进
    /// </summary>
    /// <param name="RelativePos">相对物体</param>
    /// <param name="MoveSpeed">移动速度</param>
    public static void MoveToPoint(Transform RelativePos, float MoveSpeed)
    {
        // Translate works in local space here: local forward plus a local-up part of -forward.y,
        // times MoveSpeed and frame time. Inside FixedUpdate, Time.deltaTime is the fixed step, so
        // a level object moves MoveSpeed units per second.
        RelativePos.Translate(new Vector3(0, -RelativePos.forward.y, 1) * Time.deltaTime * MoveSpeed);
    }

    /// <summary>
    /// 朝向前进
    /// </summary>
    /// <param name="RelativePos">相对物体</param>
    /// <param name="MoveSpeed">移动速度</param>
    /// <param name="ForwardFactor">前因子</param>
    public static void MoveToPoint(Transform RelativePos, float MoveSpeed, float ForwardFactor)
    {
        // Adds forward.y*ForwardFactor to the forward part. Example: forward.y 0.2 and a factor of
        // 2 give a forward part of 1.4.
        RelativePos.Translate(new Vector3(0, -RelativePos.forward.y, 1 + RelativePos.forward.y * ForwardFactor) * Time.deltaTime * MoveSpeed);
    }

    /// <summary>
    /// 计算移动速度
    /// </summary>
    public void CalculateSpeed()
    {
        CalculateRotateSpeed();
        CalculateMoveSpeed();
    }

    /// <summary>
    /// 重写以实现计算移动速度
    /// </summary>
    public virtual void CalculateMoveSpeed()
    {
        // Sets full speed while any touch or the left button is held, and zero otherwise.
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            ft_MoveSpeed = ft_MoveMaxSpeed;
        }
        else
        {
            ft_MoveSpeed = 0;
        }
    }

    /// <summary>
    /// 重写以实现计算转动速度
    /// </summary>
    public virtual void CalculateRotateSpeed()
    {
        ft_RotateSpeed = ft_RotateMaxSpeed;
    }

    #region property set
    /// <summary>
    /// 获得转动角度
    /// </summary>
    public float RotateAngle
    {
        get
        {
            return ft_RotateAngle;
        }
    }

    /// <summary>
    /// 获得转动角度的反正弦（角度制）
    /// </summary>
    public float RotateAngleASin
    {
        get
        {
            // Converts the factor back to signed degrees within -90..90, so -0.5 gives -30.
            // Targets behind fold forward: a target 150 degrees away also reads 30.
            return Mathf.Asin(ft_RotateAngle) * Mathf.Rad2Deg;
        }
    }

    /// <summary>
    /// 获得指向点
    /// </summary>
    public Vector2 Target
    {
        get
        {
            return PointTarget;
        }
    }

    /// <summary>
    /// 获得当前朝向和指向点角度
    /// </summary>
    public float TargetAngle
    {
        get
        {
            // Unsigned angle between the current heading, after this step's turn, and the stored
            // direction to the hit.
            return Vector2.Angle(new Vector2(gameObject.transform.forward.x, gameObject.transform.forward.z), PointTarget);
        }
    }

    /// <summary>
    /// 获得当前朝向和指向点角度,左+右-
    /// </summary>
    public float TargetAngleLOrR
    {
        get
        {
            // The sign follows the stored turn factor, which is positive for a hit on the +x side
            // of a +z heading. A zero factor, including no input, returns 0.
            if (ft_RotateAngle > 0)
            {
                return Vector2.Angle(new Vector2(gameObject.transform.forward.x, gameObject.transform.forward.z), PointTarget);
            }
            else if (ft_RotateAngle < 0)
            {
                return -Vector2.Angle(new Vector2(gameObject.transform.forward.x, gameObject.transform.forward.z), PointTarget);
            }
            return 0;
        }
    }
    #endregion
}
