/*
 * Turns player input into steering, throttle and handbrake values and passes them to the sibling
 * CarTransform through Move. Each physics step FixedUpdate runs ClickMove, which first sets the
 * throttle sign and handbrake from whether the mouse button or a touch is held, then casts a ray
 * from the camera through the cursor and steers toward the ground point it hits. Both steps share
 * ft_CarVTime, ft_HandBrake and bl_CarFrontOrBack, and the direction flag written by the ray step
 * is only read by the next step's throttle logic, so direction lags one step. Other paths read
 * input axes (UserMove), ramp values from held on-screen buttons (ButtonMove) or ramp throttle
 * from touches (UserMobelMove).
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CarTransform))]
public class CarUserTransform : MonoBehaviour
{
    /// <summary>
    /// Units per second at which the button throttle timer moves, so going from 0 to full throttle
    /// (1) takes 0.2 s.
    /// </summary>
    const int ft_CarHButtonVRatate = 5;
    /// <summary>
    /// Handbrake value sent to Move whenever no drive input is held; any held input resets it to 0.
    /// </summary>
    const float ft_HandBrakeRatate = 1;

    CarTransform CarTra;
    Camera MainCamera;

    /// <summary>
    /// Car position and heading flattened onto the x-z ground plane (Vector2.y holds world z);
    /// refreshed at the start of each ray step.
    /// </summary>
    Vector2 CarPosition;
    Vector2 CarForward;

    /// <summary>
    /// Throttle timer for click and touch driving; only its sign matters, because CalculateV turns
    /// it into -1, 0 or 1.
    /// </summary>
    float ft_CarVTime = 0;
    /// <summary>
    /// True when the last ground target lay within 120 degrees of the car's heading (drive
    /// forward), false when it lay behind (reverse); starts false, so the first held step reverses.
    /// </summary>
    bool bl_CarFrontOrBack = false;

    public string str_ClickGroundTag = "Ground";
    public string str_MainCameraTag = "MainCamera";

    Vector2 CarTarget;

    /// <summary>
    /// Last steering and throttle values sent to Move, kept between steps because ButtonMove tests
    /// the previous ft_CarV sign.
    /// </summary>
    float ft_CarH = 0;
    float ft_CarV = 0;

    /// <summary>
    /// Pressing one direction clears its opposite in the button handlers, so Left and Right (and
    /// Front and Back) are never true together.
    /// </summary>
    bool bl_CarHButtonLeft = false;
    bool bl_CarHButtonRight = false;
    bool bl_CarHButtonFront = false;
    bool bl_CarHButtonBack = false;

    /// <summary>
    /// Button ramp timers: H runs from -1 (left) to 1 (right) at 1 unit per second; V runs between
    /// -2 and 2 and is clamped to -1..1 only when read.
    /// </summary>
    float ft_CarHButtonHTime = 0;
    float ft_CarHButtonVTime = 0;

    float ft_HandBrake = 0;

    float testGUIAngle;
    float testGUIHitX;
    float testGUIHitZ;

    /// <summary>
    /// The camera tag field is read here, so an inspector value is already in place, but an object
    /// with that tag and a Camera must exist by this point.
    /// </summary>
    void Awake()
    {
        CarTra = GetComponent<CarTransform>();
        MainCamera = GameObject.FindGameObjectWithTag(str_MainCameraTag).GetComponent<Camera>();
        CarPosition = new Vector2(transform.position.x, transform.position.z);
        CarForward = new Vector2(transform.forward.x, transform.forward.z);
        ft_HandBrake = 0;
    }

    void Update()
    {
    }

    /// <summary>
    /// Clears every button flag, but only while no touch is active, so a release with another
    /// finger still down keeps the flags.
    /// </summary>
    void ButtonNoTouch()
    {
        if (Input.touchCount > 0)
        {
            return;
        }
        bl_CarHButtonRight = false;
        bl_CarHButtonLeft = false;
        bl_CarHButtonFront = false;
        bl_CarHButtonBack = false;

    }

    /// <summary>
    /// The four press handlers share one shape: a press sets its own flag and clears the opposite
    /// one, a release clears only its own.
    /// </summary>
    void ButtonPressedLeft(GameObject button, bool isPressed)
    {

        if (isPressed)
        {
            bl_CarHButtonLeft = true;
            bl_CarHButtonRight = false;
        }
        else
        {
            bl_CarHButtonLeft = false;
        }
    }

    void ButtonPressedRight(GameObject button, bool isPressed)
    {

        if (isPressed)
        {
            bl_CarHButtonRight = true;
            bl_CarHButtonLeft = false;
        }
        else
        {
            bl_CarHButtonRight = false;
        }
    }

    void ButtonPressedFront(GameObject button, bool isPressed)
    {

        if (isPressed)
        {
            bl_CarHButtonFront = true;
            bl_CarHButtonBack = false;
        }
        else
        {
            bl_CarHButtonFront = false;
        }
    }

    void ButtonPressedBack(GameObject button, bool isPressed)
    {

        if (isPressed)
        {
            bl_CarHButtonBack = true;
            bl_CarHButtonFront = false;
        }
        else
        {
            bl_CarHButtonBack = false;
        }
    }

    /// <summary>
    /// Only click/touch-ray driving runs each physics step; ButtonMove, UserMove and UserMobelMove
    /// are alternative input paths.
    /// </summary>
    void FixedUpdate()
    {
        ClickMove();
    }

    /// <summary>
    /// Keyboard or gamepad axes go straight to Move; like every Move call here, the vertical value
    /// fills both the second and third arguments.
    /// </summary>
    void UserMove()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        float HandBrake = Input.GetAxis("Jump");
        CarTra.Move(h, v, v, HandBrake);
    }
    /// <summary>
    /// The order matters: CarVTimeControl must set ft_CarVTime and ft_HandBrake before the ray step
    /// reads them.
    /// </summary>
    void ClickMove()
    {
        CarVTimeControl();
        CarRayPosControl(false);
    }

    void UserMobelMove()
    {
        CarVTimeControl(true);
        CarRayPosControl(true);
    }

    /// <summary>
    /// Timers are advanced first so the handbrake and ramps are current; then each timer is clamped
    /// into -1..1. Example: Front held for 0.1 s gives VTime 0.5, so V is 0.5.
    /// </summary>
    void ButtonMove()
    {
        CarVTimeButtonControl();
        CarHTimeButtonControl();
        if (bl_CarHButtonLeft && !bl_CarHButtonRight)
        {
            ft_CarH = CalculateButtonH(ft_CarHButtonHTime);
        }
        else
        if (!bl_CarHButtonLeft && bl_CarHButtonRight)
        {
            ft_CarH = CalculateButtonH(ft_CarHButtonHTime);
        }
        else
        {
            ft_CarH = CalculateButtonH(ft_CarHButtonHTime);
        }
        if (bl_CarHButtonFront && !bl_CarHButtonBack)
        {
            ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        else
        if (!bl_CarHButtonFront && bl_CarHButtonBack)
        {
            ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        else
        if (ft_CarV >= 0)
        {
            ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        else
        {
            ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
    }

    /// <summary>
    /// The V ramp may climb to 2 (overshooting by one step), giving headroom: after release it
    /// falls from 2 to 1 in 0.2 s while the clamped output stays at 1.
    /// </summary>
    void CarVTimeButtonControl()
    {
        if (bl_CarHButtonFront && !bl_CarHButtonBack)
        {
            if (ft_CarHButtonVTime < 2)
            {
                ft_CarHButtonVTime += Time.deltaTime * ft_CarHButtonVRatate;
            }
            ft_HandBrake = 0;
        }
        else
        if (!bl_CarHButtonFront && bl_CarHButtonBack)
        {
            if (ft_CarHButtonVTime > -2)
            {
                ft_CarHButtonVTime -= Time.deltaTime * ft_CarHButtonVRatate;
            }
            ft_HandBrake = 0;
        }
        else
        {
            // With neither or both buttons held the timer decays toward 0 at the same rate and
            // snaps to 0 inside ±0.01, and the handbrake engages.
            if (ft_CarHButtonVTime > 0.01)
            {
                ft_CarHButtonVTime -= Time.deltaTime * ft_CarHButtonVRatate;
            }
            else if (ft_CarHButtonVTime < -0.01)
            {
                ft_CarHButtonVTime += Time.deltaTime * ft_CarHButtonVRatate;
            }
            else
            {
                ft_CarHButtonVTime = 0;
            }
            ft_HandBrake = ft_HandBrakeRatate;
        }
    }
    /// <summary>
    /// Steering rises by deltaTime per step toward ±1, is pinned once past it, and drops to 0
    /// instantly when neither or both directions are held.
    /// </summary>
    void CarHTimeButtonControl()
    {
        if (bl_CarHButtonLeft && !bl_CarHButtonRight)
        {
            if (ft_CarHButtonHTime > -1)
            {
                ft_CarHButtonHTime -= Time.deltaTime;
            }
            else
            {
                ft_CarHButtonHTime = -1;
            }
        }
        else
        if (!bl_CarHButtonLeft && bl_CarHButtonRight)
        {
            if (ft_CarHButtonHTime < 1)
            {
                ft_CarHButtonHTime += Time.deltaTime;
            }
            else
            {
                ft_CarHButtonHTime = 1;
            }
        }
        else
        {
            ft_CarHButtonHTime = 0;
        }
    }

    /// <summary>
    /// Holding the mouse button or a touch sets the throttle sign from the previous step's
    /// direction flag; releasing zeroes it and engages the handbrake.
    /// </summary>
    void CarVTimeControl()
    {
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            // 前後反轉
            if (!bl_CarFrontOrBack)
            {
                ft_CarVTime = -1;
            }
            else
            {
                ft_CarVTime = 1;
            }
            ft_HandBrake = 0;
        }
        else
        {
            ft_HandBrake = ft_HandBrakeRatate;
            ft_CarVTime = 0;
        }
    }

    /// <summary>
    /// The true argument reads touches and the false argument reads the left mouse button; either
    /// way the timer ramps by deltaTime toward ±1 but may overshoot by one step, which CalculateV
    /// hides.
    /// </summary>
    void CarVTimeControl(bool TouchOrMouse)
    {
        if (TouchOrMouse)
        {
            if (Input.touchCount > 0)
            {
                // 前後反轉
                if (bl_CarFrontOrBack)
                {
                    if (ft_CarVTime < 1)
                    {
                        ft_CarVTime += Time.deltaTime;
                    }
                }
                else
                {
                    if (ft_CarVTime > -1)
                    {
                        ft_CarVTime -= Time.deltaTime;
                    }
                }
                ft_HandBrake = 0;
            }
            else
            {
                ft_HandBrake = ft_HandBrakeRatate;
                ft_CarVTime = 0;
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                // 前後反轉
                if (bl_CarFrontOrBack)
                {
                    if (ft_CarVTime < 1)
                    {
                        ft_CarVTime += Time.deltaTime;
                    }
                }
                else
                {
                    if (ft_CarVTime > -1)
                    {
                        ft_CarVTime -= Time.deltaTime;
                    }
                }
                ft_HandBrake = 0;
            }
            else
            {
                ft_HandBrake = ft_HandBrakeRatate;
                ft_CarVTime = 0;
            }
        }
    }

    /// <summary>
    /// Steering is the side sign times the sine of the angle to the target. Example: car at (0,0)
    /// facing (0,1), click at (1,1): angle 45, side 1, so H is about 0.707.
    /// </summary>
    void CarRayPosControl(bool TouchOrMouse)
    {
        if (TouchOrMouse)
        {
            CarPosition.x = transform.position.x;
            CarPosition.y = transform.position.z;
            CarForward.x = transform.forward.x;
            CarForward.y = transform.forward.z;
            // Without a touch the car still gets a Move call with zero steering and throttle, so
            // the handbrake set earlier is applied.
            if (Input.touchCount > 0)
            {
                // 產生射線
                Ray ray = MainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit[] HitInfos = Physics.RaycastAll(ray);
                // Each ground-tagged hit issues its own Move call, so overlapping ground colliders
                // give several calls per step and the fields keep the values from the last hit.
                foreach (RaycastHit Hit in HitInfos)
                {
                    // 只打到特定地面被允許的座標
                    if (Hit.transform.CompareTag(str_ClickGroundTag))
                    {
                        Vector2 v2_ClickPoint = new Vector2(Hit.point.x, Hit.point.z);
                        // 目標向量
                        CarTarget = v2_ClickPoint - CarPosition;
                        CarTarget = CarTarget.normalized;
                        // Vector2.Angle is unsigned (0 to 180), so a target behind the car, such
                        // as 150 degrees, switches the flag to reverse and its sine of 0.5 halves
                        // the steering.
                        float ft_Angle = Vector2.Angle(CarForward, CarTarget);
                        if (Mathf.Abs(ft_Angle) <= 120)
                        {
                            ft_CarH = PointLOrR(CarPosition, CarPosition + CarForward, v2_ClickPoint) * Mathf.Sin(ft_Angle * Mathf.Deg2Rad);
                            bl_CarFrontOrBack = true;
                            ft_CarV = CalculateV(ft_CarVTime);
                            CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
                        }
                        else
                        {
                            ft_CarH = PointLOrR(CarPosition, CarPosition + CarForward, v2_ClickPoint) * Mathf.Sin(ft_Angle * Mathf.Deg2Rad);
                            bl_CarFrontOrBack = false;
                            ft_CarV = CalculateV(ft_CarVTime);
                            CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
                        }
                    }
                }
            }
            else
            {
                ft_CarH = 0;
                ft_CarV = 0;
                CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
            }
        }
        else
        {
            CarPosition.x = transform.position.x;
            CarPosition.y = transform.position.z;
            CarForward.x = transform.forward.x;
            CarForward.y = transform.forward.z;
            // With the handbrake on, the car first gets a Move call with zero input, so it is
            // applied even when the ray finds no ground.
            if (ft_HandBrake > 0)
            {
                ft_CarH = 0;
                ft_CarV = 0;
                CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
            }

            // 產生射線
            Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
            // The mouse position is cast even when no button is held; throttle is then 0 and the
            // handbrake on, so hits only update steering.
            RaycastHit[] HitInfos = Physics.RaycastAll(ray);
            foreach (RaycastHit Hit in HitInfos)
            {
                // 只打到特定地面被允許的座標
                if (Hit.transform.CompareTag(str_ClickGroundTag))
                {
                    Vector2 v2_ClickPoint = new Vector2(Hit.point.x, Hit.point.z);
                    // 目標向量
                    CarTarget = v2_ClickPoint - CarPosition;
                    CarTarget = CarTarget.normalized;
                    float ft_Angle = Vector2.Angle(CarForward, CarTarget);
                    if (Mathf.Abs(ft_Angle) <= 120)
                    {
                        ft_CarH = PointLOrR(CarPosition, CarPosition + CarForward, v2_ClickPoint) * Mathf.Sin(ft_Angle * Mathf.Deg2Rad);
                        bl_CarFrontOrBack = true;
                        ft_CarV = CalculateV(ft_CarVTime);
                        CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
                    }
                    else
                    {
                        ft_CarH = PointLOrR(CarPosition, CarPosition + CarForward, v2_ClickPoint) * Mathf.Sin(ft_Angle * Mathf.Deg2Rad);
                        bl_CarFrontOrBack = false;
                        ft_CarV = CalculateV(ft_CarVTime);
                        CarTra.Move(ft_CarH, ft_CarV, ft_CarV, ft_HandBrake);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sign function: any positive time gives full forward throttle and any negative one full
    /// reverse, so 0.02 already yields 1.
    /// </summary>
    static float CalculateV(float time)
    {
        if (time > 0)
        {
            return 1;
        }
        else
        if (time < 0)
        {
            return -1;
        }
        return time;
    }

    /// <summary>
    /// Clamps a button timer into -1..1; values already inside pass through, so 0.5 returns 0.5 and
    /// 2 returns 1.
    /// </summary>
    static float CalculateButtonV(float time)
    {
        if (time > 1)
        {
            return 1;
        }
        else
        if (time < -1)
        {
            return -1;
        }
        return time;
    }

    static float CalculateButtonH(float time)
    {
        if (time > 1)
        {
            return 1;
        }
        else
        if (time < -1)
        {
            return -1;
        }
        return time;
    }

    /// <summary>
    /// Eases HNow 20% of the way toward HTarget only when HNow exceeds it by at least 0.1; for
    /// example 1 toward 0 gives 0.8, while any HNow below the target snaps straight to it.
    /// </summary>
    static float CalculateH(float HNow, float HTarget)
    {
        if (HNow - HTarget < 0.1f)
        {
            return HTarget;
        }
        return (HNow - (HNow - HTarget) * 0.2f);
    }

    /// <summary>
    /// Returns true when the cross product of (A−C) and (B−C) is negative and false when it is zero
    /// or positive.
    /// </summary>
    static bool LOrR(Vector2 PointA, Vector2 PointB, Vector2 PointC)
    {
        if (((PointA.x - PointC.x) * (PointB.y - PointC.y) - (PointA.y - PointC.y) * (PointB.x - PointC.x)) >= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Cross product of the heading and the target offset gives the side. Example: heading (0,1)
    /// and target (1,1) give 0*1 − 1*1 = −1, so 1 (steer toward +x) is returned; a point on the
    /// heading line returns 0.
    /// </summary>
    static int PointLOrR(Vector2 PointStart, Vector2 PointEnd, Vector2 PointOut)
    {
        // 先求向量值
        float ft_VectorX = PointEnd.x - PointStart.x;
        float ft_VectorZ = PointEnd.y - PointStart.y;
        float ft_VectorOutX = PointOut.x - PointStart.x;
        float ft_VectorOutZ = PointOut.y - PointStart.y;
        // 再求交乘
        float ft_VectorTemp = ft_VectorX * ft_VectorOutZ - ft_VectorZ * ft_VectorOutX;
        // 當交乘值 大於0 逆時針 車向右
        if (ft_VectorTemp > 0)
        {
            return -1;
        }
        else
        // 當交乘值 小於0 順時針 車向左
        if (ft_VectorTemp < 0)
        {
            return 1;
        }
        // 當交乘值 等於0
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Rights a flipped car: the rotation is reset before translating, so the 2-unit local move is
    /// straight up in world space.
    /// </summary>
    public void CarHelp()
    {
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Translate(0, 2, 0);
    }
}
