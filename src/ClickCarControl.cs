/*
 * Drives a Rigidbody car toward the point the player presses on the ground. Each frame it measures
 * speed from the change in position, derives air drag from that speed, and reads the target XZ
 * point from the camera's CameraClickScreen. It then turns the CarRotateWheel transforms toward
 * that point and pushes the car forward while input is held. CarDirectionXZ, ft_Angle and
 * ft_AngleLR are written during steering and then read by the force, brake-mark and debug GUI
 * code. Releasing input sets the rigidbody drag to ft_CarBrake, and a new press clears it; brake
 * marks use that drag value to detect straight-line braking.
 */
using UnityEngine;

public class ClickCarControl : MonoBehaviour {

    //輪胎角度在可轉動的範圍內。
    private const int it_OK = 0;
    //當輪胎角度（ft_AngleLR）有當轉向到最大角度面向左的時候，輪胎角度會等於這個值，且受碰撞的力點為左邊
    private const int it_ErrorLeftOver = -1;
    //當輪胎角度（ft_AngleLR）有當轉向到最大角度面向右的時候，輪胎角度會等於這個值，且受碰撞的力點為右邊
    private const int it_ErrorRightOver = 1;
    //當轉向值差（ft_Angle）小於這個值，視為角度不需要偏移角度，預先設定法前進，角度小於180°。
    private const float ft_MaxAngleError = 5;
    //輪胎轉向角度的倍率。
    private const float ft_AngleOver = 1;
    //把 KW 單位轉換成 W 單位
    private const int it_KW = 1000;
    //1/2 pie : 2定位在臺灣大氣壓力下。
    private const float ft_HarfAirDensityCarWindArea = 2;

    //煞車痕跡
    public GameObject BrakeMark;
    //每個輪胎上一次生成煞車痕的位置
    private Vector3[] BrakeMarkLastPos;

    //跑車的馬力
    private float ft_CarPower;
    //跑車受到的風阻
    private float ft_AirDrag;
    //目前跑車的時速
    private float ft_CarSpeedNow;

    //點擊螢幕座標碰觸地面世界 XZ 軸座標是相機的位置。
    public Camera CarTargetCamera;
    /// <summary>
    /// Set in Start from CarTargetCamera, and its ClickScreenToWorldPosXZ is read every frame, so
    /// the camera needs a CameraClickScreen component.
    /// </summary>
    private CameraClickScreen CarCameraClickScreen;

    //點擊螢幕的世界座標是由相機的位置算出來，且依照遊戲的物件大小來做調整。
    private Vector2 ClickWorldPosXZ;
    //跑車當前位置，經由計算出來車子到點擊地面距離的“方位與距離XZ軸”。
    private Vector2 CarDirectionXZ;
    //控制跑車開始旋轉前的方位，使用 XZ 軸往座標方向來處理。
    private Vector2 CarBeginRotateForwardXZ;
    //處理函數 CarDirectionControl() 取得轉向角度。
    private float ft_Angle;
    //處理函數 CarForwardControl() 取得轉向哪一個方向，方向是 CarBeginRotateForwardXZ 轉到 CarForwardControl 取得轉向角度最遠距離。
    private float ft_AngleLR;
    //每次輸入控制時都會有微妙的角度調整，這只是當下的方位值。
    private Vector3 WheelDirection;
    //取得當下車位是放到下次幀數才會被使用到。
    private Vector3 CarPosJustNow;
    //車子的剛體
    private Rigidbody CarRigidbody;
    //輪胎控制
    public WheelCollider[] CarRotateWheel;
    //左摯最大值
    private Vector3 WheelLeftMax;
    //右摯最大值
    private Vector3 WheelRightMax;
    //返回按鈕
    public GameObject UIButtonBack;
    //跑車馬力，單位為 KW
    private float ft_CarPowerKW = 1000f;
    //跑車風阻係數
    public float ft_CarAirC = 0.5f;
    //放開輸入時的煞車阻力
    public float ft_CarBrake = 1f;

    void Start()
    {
        //取得相機的腳本來拿取世界座標
        CarCameraClickScreen = CarTargetCamera.GetComponent<CameraClickScreen>();

        //初始化一開始放在點擊螢幕的世界座標
        ClickWorldPosXZ = new Vector2(transform.position.x, transform.position.z);

        //取得跑車的剛體
        CarRigidbody = gameObject.GetComponent<Rigidbody>();
        // Sets the center of mass 0.1 up and 0.4 back in local space, replacing the one Unity
        // derives from the colliders.
        CarRigidbody.centerOfMass = new Vector3(0, 0.1f, -0.4f);
        //取得馬力的單位為 KW
        ft_CarPower = ft_CarPowerKW * it_KW;

        //跑車一開始的風阻為零
        ft_AirDrag = 0;

        //讀需要每次幀數時候剛好放車子的位置
        CarPosJustNow = transform.position;

        //初始化最大左摯與右右剎角度
        WheelLeftMax = new Vector3(0, -45f, 0);
        // These ±45° limits match the bounds that WheelCanRotateRange tests, so an out-of-range
        // angle is clamped to exactly the edge.
        WheelRightMax = new Vector3(0, 45f, 0);

        // One last-mark position per wheel, so each wheel spaces its own marks; the length follows
        // CarRotateWheel.
        BrakeMarkLastPos = new Vector3[CarRotateWheel.Length];

        ft_Angle = 0;
        ft_AngleLR = 0;
    }

    /// <summary>
    /// Debug overlay of the steering state; it indexes CarRotateWheel[0] and [1], so at least two
    /// wheels must be assigned.
    /// </summary>
    void OnGUI()
    {
        GUI.color = Color.black;
        GUI.Label(new Rect(0, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.12f), "ft_CarSpeedNow = " + (this.ft_CarSpeedNow));
        GUI.Label(new Rect(0, Screen.height * 0.45f, Screen.width * 0.4f, Screen.height * 0.12f), "CarDirectionX = " + this.CarDirectionXZ.x);
        GUI.Label(new Rect(0, Screen.height * 0.5f, Screen.width * 0.4f, Screen.height * 0.12f), "CarDirectionZ = " + this.CarDirectionXZ.y);
        GUI.Label(new Rect(0, Screen.height * 0.55f, Screen.width * 0.4f, Screen.height * 0.12f), "CarBeginRotateForwardX = " + this.CarBeginRotateForwardXZ.x);
        GUI.Label(new Rect(0, Screen.height * 0.6f, Screen.width * 0.4f, Screen.height * 0.12f), "CarBeginRotateForwardZ = " + this.CarBeginRotateForwardXZ.y);
        GUI.Label(new Rect(0, Screen.height * 0.65f, Screen.width * 0.4f, Screen.height * 0.12f), "ft_Angle Y = " + this.ft_Angle);
        GUI.Label(new Rect(0, Screen.height * 0.7f, Screen.width * 0.4f, Screen.height * 0.12f), "ft_AngleLR Y = " + this.ft_AngleLR);
        GUI.Label(new Rect(0, Screen.height * 0.75f, Screen.width * 0.4f, Screen.height * 0.12f), "forward X = " + this.transform.forward.x);
        GUI.Label(new Rect(0, Screen.height * 0.8f, Screen.width * 0.4f, Screen.height * 0.12f), "forward Z = " + this.transform.forward.z);
        GUI.Label(new Rect(0, Screen.height * 0.85f, Screen.width * 0.4f, Screen.height * 0.12f), "CarRotateWheel1 Y = " + this.CarRotateWheel[0].transform.localEulerAngles.y);
        GUI.Label(new Rect(0, Screen.height * 0.9f, Screen.width * 0.4f, Screen.height * 0.12f), "CarRotateWheel2 Y = " + this.CarRotateWheel[1].transform.localEulerAngles.y);
    }

    /// <summary>
    /// Order matters: speed and drag are measured first against last frame's position, then the
    /// target point is read, then the wheels are set and force is applied (CarAddForce runs at the
    /// end of UpdateWheelRotate), and only then are brake marks judged from the fresh wheel angles
    /// and drag.
    /// </summary>
    void Update()
    {
        //車子速度
        CarSpeedAndDrag();
        ClickScreenWorldPos();

        UpdateWheelRotate();
        BrakeMarkControl();
        InputExit();
    }

    //依照點擊螢幕的碰觸地面世界座標，轉換成Ｚ軸座標的方位為主，最後上傳座標到　CarDirectionControl。
    void ClickScreenWorldPos()
    {
        //碰觸螢幕的世界座標，是相機的位置，且縮放到比較低，到我們遊戲的物件。
        ClickWorldPosXZ = CarCameraClickScreen.ClickScreenToWorldPosXZ;
        // On the first frame of a press, CarDirectionControl also clears the brake drag and
        // captures the car's heading.
        CarDirectionControl();
    }

    //給跑車向前的力量
    void CarAddForce()
    {
        // Force per frame is scaled by frame time: 1,000,000 power at 60 fps gives about 16,667
        // along the car's forward, and the air drag pulls against the car's motion.
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            CarRigidbody.AddForce((transform.forward * this.ft_CarPower - CarRigidbody.velocity.normalized * this.ft_AirDrag) * Time.deltaTime);
        }
        else
        {
            // Drag stays at ft_CarBrake until a new press begins, and CarLineBrake recognises
            // braking by this exact value.
            CarRigidbody.drag = ft_CarBrake;
        }
    }

    //有點擊螢幕，在平面的世界座標，來計算跑車的方位。
    void CarDirectionControl()
    {
        // Touch is checked before the mouse, so when a touch is present the mouse branch is
        // skipped; both branches do the same work.
        if (Input.touchCount > 0)
        {
            //當檢測到滑到螢幕第一隻手指時
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                //恢復剎車為預設值
                CarRigidbody.drag = 0;
                //車子旋轉方位，依照現有車身方位作調整，防止有慣性造成的歪斜銜接不上。
                CarBeginRotateForwardXZ = new Vector2(transform.forward.x, transform.forward.z);
            }

            //計算出車子的面向方位，取得平面 XZ 軸座標值，再啟動正規化平衡不同方向的值，使我們正目的體合乎。
            CarDirectionXZ = ClickWorldPosXZ - new Vector2(transform.position.x, transform.position.z);
            // Only the heading is kept; if the target equals the car's XZ position, Unity's
            // Normalize leaves a zero vector.
            CarDirectionXZ.Normalize();
        }
        else if (Input.GetMouseButton(0))
        {
            //跑車有所移動
            if (Input.GetMouseButtonDown(0))
            {
                CarRigidbody.drag = 0;
                CarBeginRotateForwardXZ = new Vector2(transform.forward.x, transform.forward.z);
            }

            CarDirectionXZ = ClickWorldPosXZ - new Vector2(transform.position.x, transform.position.z);

            //標準化我們用來方向上面的值，以 XZ 軸座標上的弧線轉移
            CarDirectionXZ.Normalize();
        }
        else
        {
        }
    }

    //計算跑車風阻力與跑車速度
    void CarSpeedAndDrag()
    {
        //計算跑車時速
        if (Time.deltaTime != 0)
        {
            // Speed is the world distance moved since the last frame divided by frame time, e.g.
            // 0.1 units in 0.02 s gives 5 units/s. It is unsigned and includes vertical motion,
            // and a zero deltaTime keeps last frame's speed.
            ft_CarSpeedNow = Vector3.Distance(transform.position, CarPosJustNow) / Time.deltaTime;
        }
        else
        {
        }

        //讀需要每次幀數時候剛好放車子的位置
        CarPosJustNow = transform.position;
        // Drag grows with the fifth power of speed: with ft_CarAirC 0.5 and a speed of 2, 3.2 ×
        // 0.5 × 32 = 51.2; at 5 units/s it reaches 5000.
        ft_AirDrag = 3.2f * ft_CarAirC * Mathf.Pow(ft_CarSpeedNow, 5);
    }

    //更新輪子旋轉值，I/便是跑車一樣會有角度等細微調整
    void UpdateWheelRotate()
    {
        // Recomputed from the stored target, so steering uses the current position on every frame,
        // including frames without input.
        CarDirectionXZ = ClickWorldPosXZ - new Vector2(transform.position.x, transform.position.z);
        CarDirectionXZ.Normalize();
        // Vector2.Angle is unsigned, from 0 to 180, so it only tells how far off the heading is;
        // CarForwardControl supplies the side.
        ft_Angle = Vector2.Angle(CarDirectionXZ, new Vector2(transform.forward.x, transform.forward.z));
        // This overwrites the heading captured at press start, so CarForwardControl always
        // compares the target against this frame's forward.
        CarBeginRotateForwardXZ = new Vector2(transform.forward.x, transform.forward.z);

        //由於跑車有兩個左右輪，所以加了 CarRotateWheel[0](左輪)以後以為右輪，不過由於只有一邊下力來開方向，瑞邊的轉向應該要受懸吊和摩擦力的影響。
        for (int WheelNum = 0; WheelNum < CarRotateWheel.Length; WheelNum++)
        {
            // Below 5° the wheel is set straight; e.g. a target 3° off leaves every wheel at 0.
            if (ft_Angle < ft_MaxAngleError)
            {
                CarRotateWheel[WheelNum].transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                // ft_AngleLR is refreshed before the range test, so the test sees this frame's angle.
                CarForwardControl(CarBeginRotateForwardXZ, CarDirectionXZ, ft_Angle);
                // Angles beyond ±45° snap to the limit vectors; e.g. −60 returns it_ErrorLeftOver
                // and the wheel gets (0, −45, 0).
                int it_AngleError = WheelCanRotateRange(ft_AngleLR);
                if (it_AngleError == it_OK)
                {
                    //ft_AngleLR = CarBeginRotateForwardXZ 轉到 CarForwardControl 取得轉向角度最遠距離。
                    CarRotateWheel[WheelNum].transform.localEulerAngles = new Vector3(0, ft_AngleLR * ft_AngleOver, 0);
                }
                else if (it_AngleError == it_ErrorLeftOver)
                {
                    CarRotateWheel[WheelNum].transform.localEulerAngles = WheelLeftMax;
                }
                else if (it_AngleError == it_ErrorRightOver)
                {
                    CarRotateWheel[WheelNum].transform.localEulerAngles = WheelRightMax;
                }
                else
                {

                }
            }
        }
        // Force is applied only after the wheels are set, inside the same call chain from Update.
        CarAddForce();
    }

    //由兩個方位來調整輪子的轉向，把兩個方位依正負法則生到到 ft_AngleLR 這個值作為調整為輪子。
    void CarForwardControl(Vector2 From, Vector2 To, float Angle)
    {
        // Sets the sign of the steering angle: while the heading points +Z, a target with larger X
        // gets a positive angle. For example, From (0,1) and To (0.6,0.8) have To.y ≥ 0 and 0.6 >
        // 0, so ft_AngleLR ≈ +36.9.
        if (From.y > 0)
        {
            // Target behind the car while the heading is +Z: only the sign of To.x decides the
            // side.
            if (To.y < 0)
            {
                if (To.x > 0)
                {
                    ft_AngleLR = Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
                else
                {
                    ft_AngleLR = -Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
            }
            else
            {
                if (To.x > From.x)
                {
                    ft_AngleLR = Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
                else
                {
                    ft_AngleLR = -Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
            }
        }
        else
        {
            // With the heading toward −Z the rules are mirrored, because left and right swap in
            // world X.
            if (To.y > 0)
            {
                if (To.x > 0)
                {
                    ft_AngleLR = -Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
                else
                {
                    ft_AngleLR = Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
            }
            else
            {
                if (To.x > From.x)
                {
                    ft_AngleLR = -Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
                else
                {
                    ft_AngleLR = Vector2.Angle(To, new Vector2(transform.forward.x, transform.forward.z));
                }
            }
        }
    }

    //退出遊戲
    void InputExit()
    {
        // GetKeyDown fires once per press; on Android the back button reports as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //須控制檢測輪胎可轉到的角度
    static int WheelCanRotateRange(float AngleToRotate)
    {
        // The wheel is set to the asked angle, not turned by it, so the asked angle alone is
        // tested: +30 is in range, -50 is left over.
        float ft_AngleToTest = AngleToRotate * ft_AngleOver;
        // The range is inclusive, so exactly ±45 counts as it_OK.
        if (Mathf.Abs(ft_AngleToTest) <= 45)
        {
            //最後須將 it_OK 值回傳，且放在區域變量導致每次幀數以後而重複宣告值且累積計算轉向角度，導致輪胎方向爆衝。
            return it_OK;
}
        else if (ft_AngleToTest < -45)
        {
            return it_ErrorLeftOver;
        }
        else
        {
            return it_ErrorRightOver;
        }
    }

    void BrakeMarkControl()
    {
        // Marks are spawned only when a BrakeMark prefab is assigned; otherwise a log line is
        // written every frame.
        if (BrakeMark != null)
        {
            for (int WheelNum = 0; WheelNum < CarRotateWheel.Length; WheelNum++)
            {
                if (CarRotateWheel[WheelNum].isGrounded)
                {
                    // A mark needs a grounded wheel and either a skid (wheel turned, speed above
                    // 7) or straight braking (brake drag active, speed above 2).
                    if (CarSkid(CarRotateWheel[WheelNum].transform.localEulerAngles.y, ft_CarSpeedNow) || CarLineBrake(CarRigidbody.drag, ft_CarBrake, ft_CarSpeedNow))
                    {

                        // The mark sits 0.9 of the wheel radius below the wheel center, close to
                        // the contact point.
                        Vector3 GroundPosition = new Vector3(CarRotateWheel[WheelNum].transform.position.x,
                                                             CarRotateWheel[WheelNum].transform.position.y - CarRotateWheel[WheelNum].radius * 0.9f,
                                                             CarRotateWheel[WheelNum].transform.position.z);
                        // A spacing of 0.2 units per wheel keeps the trail continuous without
                        // spawning a mark every frame.
                        if (Vector3.Distance(GroundPosition, BrakeMarkLastPos[WheelNum]) > 0.2)
                        {
                            Instantiate(BrakeMark, GroundPosition, CarRotateWheel[WheelNum].transform.rotation);
                            BrakeMarkLastPos[WheelNum] = GroundPosition;
                        }
                    }
                    else
                    {
                    }
                }
            }
        }
        else
        {
            Debug.Log("No BrakeMark!");
}
    }
    //是否有打滑
    static bool CarSkid(float CarWheelY, float CarSpeedNow)
    {
        //車子的速度有達到基本時速7才需要計算打滑
        if(CarSpeedNow > 7)
        {
            // localEulerAngles.y reads back in 0–360, so a wheel set to −30 reads 330 and falls in
            // the second band; the two bands cover turns of about 10° to 45.9° to either side.
            if ((CarWheelY > 10 && CarWheelY < 45.9f) || CarWheelY > 314.1f && CarWheelY < 350)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    //由於煞車只是處理常速度為零時的煞痕，但由於這子的煞痕不用特別判斷轉彎等等，所以只在外圍判斷。
    static bool CarLineBrake(float CarRigidbodyDrag, float CarBrake, float CarSpeedNow)
    {
        // Exact float equality holds because drag is assigned ft_CarBrake directly and is never
        // computed.
        if (CarRigidbodyDrag == CarBrake && CarSpeedNow > 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //我把他從返回按鈕拿出來當事件，但由於他是處理物跑車，不該算是 UIControl 所以把它放到跑車的 ClickCarControl.cs 腳本作為 Action 來觸發執行的事件。
    void UIAddBackForce(GameObject Button)
    {
        //給跑車一個 1000000 的力往後退
        this.CarRigidbody.AddForce(-transform.forward * 1000000);
    }
}
