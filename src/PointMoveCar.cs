/*
 * Extends PointMove so that speed ramps with how long input is held, while the car lays brake
 * marks and plays a brake sound as it slows after release. It also turns the steering wheel meshes
 * by a compressed angle. CalculateMoveSpeed updates ft_InputTime and ft_MoveSpeed and calls
 * NewBrakeMark while the timer runs down. Marks use WheelColliders for ground contact and
 * WheelMeshs for the hit point, matched by index.
 */
using UnityEngine;

/// <summary>
/// 使輪子與車子符合現實上的方嚮運動
/// </summary>
// Guarantees the AudioSource that Awake fetches for the brake sound.
[RequireComponent(typeof(AudioSource))]
public class PointMoveCar : PointMove {

    [SerializeField]
    protected WheelMeshControl[] DirectionWheels;
    [SerializeField]
    protected WheelMeshControl[] WheelMeshs;
    [SerializeField]
    protected WheelColliderControl[] WheelColliders;
    [SerializeField]
    protected GameObject BrakeMark;         //煞車痕
    [SerializeField]
    protected float ft_BrakeMarkDis = 0.1F;  //煞車痕之間的距離
    
    protected float ft_InputTime;           //輸入時的時間
    protected Vector3[] WheelBrakePos;      //輪胎剎車時之距離
    protected AudioSource BrakeAudio;       //煞車音效

    protected override void Awake()
    {
        base.Awake();
        // NewBrakeMark also indexes WheelColliders with these indices, so that array needs at
        // least as many entries as WheelMeshs.
        WheelBrakePos = new Vector3[WheelMeshs.Length];
        BrakeAudio = gameObject.GetComponent<AudioSource>();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();             //呼叫輪胎的之剛體控制
    }
    /// <summary>
    /// 輪子移動驅動馬達（時間越久力量越大，覺得太大的話或調低 ft_MoveMaxSpeed）
    /// </summary>
    public override void CalculateMoveSpeed()
    {
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            // ft_InputTime climbs by frame time up to 1 while pressed and falls back to 0 after
            // release; e.g. holding for 0.5 s gives half of ft_MoveMaxSpeed.
            if (ft_InputTime < 1)
            {
                ft_InputTime += Time.deltaTime;
            }
            else
            {
                if (BrakeAudio.isPlaying)
                {
                    BrakeAudio.Stop();
                }
                ft_InputTime = 1;
            }
        }
        else
        {
            if (ft_InputTime > 0)
            {
                ft_InputTime -= Time.deltaTime;
                // Marks and sound come only while the timer is above 0, so they last up to about
                // one second after release.
                NewBrakeMark();
            }            
            else
            {
                if (BrakeAudio.isPlaying)
                {
                    BrakeAudio.Stop();
                }
                ft_InputTime = 0;
            }
        }
        ft_MoveSpeed = Mathf.Lerp(0, ft_MoveMaxSpeed, ft_InputTime);
    }
    /// <summary>
    /// 新的生產煞車痕方式
    /// </summary>
    public void NewBrakeMark()
    {
        for (int i = 0; i < WheelMeshs.Length; i++)
        {
            if (WheelColliders[i].TouchGround && (Vector3.Distance(WheelMeshs[i].HitGroundPosition, WheelBrakePos[i]) > ft_BrakeMarkDis))
            {
                if (!BrakeAudio.isPlaying)
                {
                    BrakeAudio.Play();
                }
                Instantiate(BrakeMark, WheelMeshs[i].HitGroundPosition, gameObject.transform.rotation);
                WheelBrakePos[i] = WheelMeshs[i].HitGroundPosition;
            }
        }
    }
    /// <summary>
    /// 旋轉輪子mesh成使用者面相方向
    /// </summary>
    protected void RotateDirectionWheelMeshes()
    {
        //mesh 與 collider分開旋轉會舒服些
        for (int i = 0; i < DirectionWheels.Length; i++)
        {
            ChangeWheelRotation(i, TargetAngleLOrR);
        }
    }


    protected void ChangeWheelRotation(int WheelNum, float Angle)
    {
        // Keeps the mesh's X rotation and uses the absolute Z, so only the yaw changes.
        DirectionWheels[WheelNum].transform.localEulerAngles = new Vector3(DirectionWheels[WheelNum].transform.localEulerAngles.x, Limit25RotateAngle(Angle), Mathf.Abs(DirectionWheels[WheelNum].transform.localEulerAngles.z));
    }
    /// <summary>
    /// A square root compresses the angle and keeps its sign: 180 maps to √180 × 1.8634 ≈ 25, and
    /// 45 maps to about 12.5.
    /// </summary>
    public static float Limit25RotateAngle(float Angle)
    {
        if (Angle > 0)
        {
           return Mathf.Pow(Angle, 0.5F) * 1.8634F;
        }
        return -Mathf.Pow(-Angle, 0.5F) * 1.8634F;
    }
}
