/*
 * Drives a car from pointer input on each physics step: FixedUpdate calls ClickMove, which first
 * sets a throttle sign and handbrake from whether the mouse or a touch is held, then casts a ray
 * from the camera through the pointer onto ground-tagged objects. If the hit point lies within 120
 * degrees of the car's forward direction on the XZ plane, it calls CarTransform.Move with that
 * throttle. The two steps share ft_CarVTime, ft_HandBrake and bl_CarFrontOrBack, so the time step
 * must run before the raycast step. Keyboard axes (UserMove) and on-screen buttons (ButtonMove)
 * are alternative drivers that feed the same Move call.
 */
using UnityEngine;

public class CarUserTeachTransform : MonoBehaviour
{

    /// <summary>
    /// Button throttle ramps at 5 units per second, so holding front takes 0.4 s to go from 0 to
    /// the 2.0 cap.
    /// </summary>
    const int ft_CarHButtonVRatate = 5;

    /// <summary>
    /// Handbrake value applied whenever there is no drive input.
    /// </summary>
    const float ft_HandBrakeRatate = 1;

    private CarTransform CarTra;

    private Camera MainCamera;

    public string str_ClickGroundTag = "Ground";

    public string str_MainCameraTag = "MainCamera";

    /// <summary>
    /// Position and forward are projected onto the ground plane: x holds world x and y holds world
    /// z.
    /// </summary>
    private Vector2 CarPosition;

    private Vector2 CarForward;

    /// <summary>
    /// Signed throttle value whose sign sets the drive direction; CalculateV reduces it to -1, 0 or
    /// 1.
    /// </summary>
    private float ft_CarVTime;

    /// <summary>
    /// Set true after a ground click within 120 degrees; CarVTimeControl reads it on the following
    /// step, so the direction it uses lags one step behind the raycast.
    /// </summary>
    private bool bl_CarFrontOrBack;

    private Vector2 CarTarget;

    private float ft_CarH;

    private float ft_CarV;

    private bool bl_CarHButtonLeft;

    private bool bl_CarHButtonRight;

    private bool bl_CarHButtonFront;

    private bool bl_CarHButtonBack;

    /// <summary>
    /// Steering ramp, kept within -1 to 1 by CarHTimeButtonControl.
    /// </summary>
    private float ft_CarHButtonHTime;

    /// <summary>
    /// Throttle ramp, capped near -2 to 2 and clamped to -1 to 1 when converted to Move input.
    /// </summary>
    private float ft_CarHButtonVTime;

    private float ft_HandBrake;

    private float testGUIAngle = 0.0f;

    private float testGUIHitX = 0.0f;

    private float testGUIHitZ = 0.0f;

    /// <summary>
    /// FindGameObjectWithTag returns null when nothing carries the tag, so GetComponent would then
    /// throw here.
    /// </summary>
    void Awake()
    {
        CarTra = GetComponent<CarTransform>();

        MainCamera = GameObject.FindGameObjectWithTag(str_MainCameraTag).GetComponent<Camera>();

        CarPosition = new Vector2(transform.position.x, transform.position.z);

        CarForward = new Vector2(transform.forward.x, transform.forward.z);

        ft_HandBrake = 0.0f;
    }

    void Update()
    {

    }

    /// <summary>
    /// With no active touches, all four button flags are cleared at once.
    /// </summary>
    void ButtonNoTouch()
    {
        if(Input.touchCount > 0)
        {
            
        }
        else
        {
            bl_CarHButtonRight = false;
            bl_CarHButtonLeft = false;
            bl_CarHButtonFront = false;
            bl_CarHButtonBack = false;
        }
    }

    /// <summary>
    /// Pressing one side clears the opposite side, so these callbacks never leave both set; a
    /// release clears only its own flag.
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

    void FixedUpdate()
    {
        ClickMove();
    }

    /// <summary>
    /// The vertical axis is passed twice, as both the throttle and the third Move argument.
    /// </summary>
    void UserMove()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        float handBrake = Input.GetAxis("Jump");
        CarTra.Move(h, v, v, handBrake);
    }

    /// <summary>
    /// CarVTimeControl must come first because the raycast step reads the throttle and handbrake it
    /// sets.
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
    /// The ramp is clamped to ±1, so after 0.3 s of front (0 + 0.3 × 5 = 1.5) the car gets V = 1;
    /// steering is always passed as 0.
    /// </summary>
    void ButtonMove()
    {
        CarVTimeButtonControl();
        CarHTimeButtonControl();
        if (bl_CarHButtonFront && !bl_CarHButtonBack)
        {
            ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        else if (!bl_CarHButtonFront && bl_CarHButtonBack)
        {
            ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        else
        {
            if(ft_CarV >= 0)
                ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
            else
                ft_CarV = CalculateButtonV(ft_CarHButtonVTime);
        }
        CarTra.Move(0, ft_CarV, ft_CarV, ft_HandBrake);
    }

    /// <summary>
    /// Front or back ramps the throttle toward its cap with the handbrake off; with neither or both
    /// held it moves back toward zero, is set to 0 inside ±0.01, and the handbrake goes on.
    /// </summary>
    void CarVTimeButtonControl()
    {
        if (bl_CarHButtonFront && !bl_CarHButtonBack)
        {
            // The cap is checked before adding, so one step can push the value slightly past 2.0.
            if (ft_CarHButtonVTime < 2.0f)
                ft_CarHButtonVTime += Time.deltaTime * ft_CarHButtonVRatate;
            ft_HandBrake = 0.0f;
        }
        else if (!bl_CarHButtonFront && bl_CarHButtonBack)
        {
            if (ft_CarHButtonVTime > -2.0f)
                ft_CarHButtonVTime -= Time.deltaTime * ft_CarHButtonVRatate;
            ft_HandBrake = 0.0f;
        }
        else
        {
            if (ft_CarHButtonVTime > 0.01f)
            { ft_CarHButtonVTime -= Time.deltaTime * ft_CarHButtonVRatate; }
            else if (ft_CarHButtonVTime < -0.01f)
            {ft_CarHButtonVTime += Time.deltaTime * ft_CarHButtonVRatate; }
            else  { ft_CarHButtonVTime = 0; }
            ft_HandBrake = ft_HandBrakeRatate;
        }
    }

    /// <summary>
    /// Steering ramps at 1 per second toward -1 for left or +1 for right and is clamped there; with
    /// neither or both pressed it drops straight to 0.
    /// </summary>
    void CarHTimeButtonControl()
    {
        if (bl_CarHButtonLeft && !bl_CarHButtonRight)
        {
            if (ft_CarHButtonHTime > -1.0f)
                ft_CarHButtonHTime -= Time.deltaTime;
            else
                ft_CarHButtonHTime = -1.0f;
        }
        else if (!bl_CarHButtonLeft && bl_CarHButtonRight)
        {
            if (ft_CarHButtonHTime < 1.0f)
                ft_CarHButtonHTime += Time.deltaTime;
            else
                ft_CarHButtonHTime = 1.0f;
        }
        else
        {
            ft_CarHButtonHTime = 0.0f;
        }
    }

    /// <summary>
    /// While the pointer is held, the throttle jumps to full ±1 in the last known direction and the
    /// handbrake is released; otherwise the throttle is zeroed and the handbrake applied.
    /// </summary>
    void CarVTimeControl()
    {
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            if (!bl_CarFrontOrBack)
            {
                ft_CarVTime = -1.0f;
            }
            else
            {
                ft_CarVTime = 1.0f;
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
    /// The bool chooses touch or mouse. Unlike the parameterless version, this one ramps the
    /// throttle by deltaTime toward ±1 instead of jumping to it.
    /// </summary>
    void CarVTimeControl(bool TouchOrMouse)
    {
        if (TouchOrMouse)
        {
            if (Input.touchCount > 0)
            {
                if (bl_CarFrontOrBack)
                {
                    if (ft_CarVTime < 1.0f)
                        ft_CarVTime += Time.deltaTime;
                }
                else
                {
                    if (ft_CarVTime > -1.0f)
                        ft_CarVTime -= Time.deltaTime;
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
                if (bl_CarFrontOrBack)
                {
                    if (ft_CarVTime < 1.0f)
                        ft_CarVTime += Time.deltaTime;
                }
                else
                {
                    if (ft_CarVTime > -1.0f)
                        ft_CarVTime -= Time.deltaTime;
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
    /// Both branches refresh the projected position and forward first, so the angle test uses this
    /// frame's pose. Move is called once for each ground-tagged hit on the ray.
    /// </summary>
    void CarRayPosControl(bool TouchOrMouse)
    {
        if (TouchOrMouse)
        {
            CarPosition.x = transform.position.x;
            CarPosition.y = transform.position.z;
            CarForward.x = transform.forward.x;
            CarForward.y = transform.forward.z;

            if (Input.touchCount > 0)
            {
                // Only the first touch steers.
                Ray ray_screenPosToWorldRay = MainCamera.ScreenPointToRay(Input.GetTouch(0).position);

                RaycastHit[] raycastHits = Physics.RaycastAll(ray_screenPosToWorldRay);

                foreach (RaycastHit raycastHit in raycastHits)
                {
                    if (raycastHit.transform.CompareTag(str_ClickGroundTag))
                    {
                        Vector2 vec_hitPosition;
                        vec_hitPosition.x = raycastHit.point.x;
                        vec_hitPosition.y = raycastHit.point.z;

                        CarTarget = vec_hitPosition - CarPosition;

                        // Vector2.Angle is unsigned, 0 to 180, so the 120 test accepts any point
                        // within 120 degrees on either side: a point at 90 degrees passes and one
                        // directly behind, at 180, does not.
                        CarTarget.Normalize();

                        float ft_AngleInCar = Vector2.Angle(CarForward, CarTarget);
                        if (Mathf.Abs(ft_AngleInCar) <= 120.0f)
                        {
                            bl_CarFrontOrBack = true;
                            ft_CarV = CalculateV(ft_CarVTime);
                            CarTra.Move(0, ft_CarV, ft_CarV, ft_HandBrake);
                        }
                    }
                }
            }
            else
            {
                // With no touch, throttle is zeroed and the handbrake set by CarVTimeControl is
                // applied.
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

            RaycastHit[] raycastHits = Physics.RaycastAll(MainCamera.ScreenPointToRay(Input.mousePosition));
            foreach (RaycastHit raycastHit in raycastHits)
            {
                if (raycastHit.transform.CompareTag(str_ClickGroundTag))
                {
                    Vector2 vec_hitPosition;
                    vec_hitPosition.x = raycastHit.point.x;
                    vec_hitPosition.y = raycastHit.point.z;

                    CarTarget = vec_hitPosition - CarPosition;

                    CarTarget.Normalize();

                    float ft_AngleInCar = Vector2.Angle(CarForward, CarTarget);
                    if (Mathf.Abs(ft_AngleInCar) <= 120.0f)
                    {
                        bl_CarFrontOrBack = true;
                        ft_CarV = CalculateV(ft_CarVTime);
                        CarTra.Move(0, ft_CarV, ft_CarV, ft_HandBrake);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the sign only: 0.3 gives 1, -0.01 gives -1, and exactly 0 gives 0.
    /// </summary>
    private static float CalculateV(float time)
    {
        if (time > 0)
        {
            return 1.0f;
        }
        else if (time < 0)
        {
            return -1.0f;
        }

        return time;
    }

    /// <summary>
    /// Clamps to -1 to 1: 1.5 gives 1 and -0.4 stays -0.4.
    /// </summary>
    private static float CalculateButtonV(float time)
    {
        if (time > 1.0f)
        {
            return 1.0f;
        }
        else if (time < -1.0f)
        {
            return -1.0f;
        }

        return time;

    }

    private static float CalculateButtonH(float time)
    {
        if (time > 1.0f)
        {
            return 1.0f;
        }
        else if (time < -1.0f)
        {
            return -1.0f;
        }

        return time;
    }

    /// <summary>
    /// If HNow is below HTarget or less than 0.1 above it, the target is returned at once.
    /// Otherwise it moves 20% of the way down: HNow 1, target 0 gives 0.8.
    /// </summary>
    private static float CalculateH(float HNow, float HTarget)
    {
        if (HNow - HTarget < 0.1f)
        {
            return HTarget;
        }
        return HNow - (HNow - HTarget) * 0.2f;
    }

    /// <summary>
    /// Takes the 2D cross product of (A−C) and (B−C); it returns true only when that product is
    /// strictly negative, and false when it is zero or positive.
    /// </summary>
    private static bool LOrR(Vector2 PointA, Vector2 PointB, Vector2 PointC)
    {
        return !((((PointA.x - PointC.x)*(PointB.y - PointC.y) - (PointA.y - PointC.y)*(PointB.x - PointC.x))) >= 0);
    }

    /// <summary>
    /// Cross product of start→end with start→point: positive gives -1, negative gives 1, collinear
    /// gives 0. For start (0,0), end (0,1) and point (1,0): 0×0 − 1×1 = -1, so it returns 1.
    /// </summary>
    private static int PointLOrR(Vector2 PointStart, Vector2 PointEnd, Vector2 PointOut)
    {
        float ft_ABx = PointEnd.x - PointStart.x;
        float ft_ABy = PointEnd.y - PointStart.y;

        float ft_APx = PointOut.x - PointStart.x;
        float ft_APy = PointOut.y - PointStart.y;

        float ft_OutZ = ft_ABx * ft_APy - ft_ABy * ft_APx;
        if (ft_OutZ > 0) return -1;
        else if (ft_OutZ < 0) return 1;
        else return 0;
    }

    /// <summary>
    /// Rotation is reset first, so Translate's default local space matches world space and the car
    /// rises 2 units straight up, upright and facing world +Z.
    /// </summary>
    public void CarHelp()
    {
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Translate(0, 2f, 0);
    }
}
