using UnityEngine;

/// <summary>
/// Moves the car's transform from steering and throttle input. Move may be called several times in
/// one physics step; the car moves once a step, with the latest input.
/// </summary>
public class CarTransform : MonoBehaviour
{
    [SerializeField]
    protected float ft_TopSpeed = 8;                      // Speed at full throttle, units per second.
    [SerializeField]
    protected float ft_Acceleration = 12;                 // Speed gained per second toward the throttle's speed.
    [SerializeField]
    protected float ft_BrakeDeceleration = 24;            // Speed lost per second under the hand or foot brake.
    [SerializeField]
    protected float ft_CoastDeceleration = 3;             // Speed lost per second with no throttle.
    [SerializeField]
    protected float ft_SteerAngle = 20;                   // Degrees turned per unit driven at full steering.

    private float ft_Speed;                               // Signed speed along the car's forward.
    private float ft_StepTime = -1;                       // Time of the step the car last moved in.
    private float ft_StepStartSpeed;
    private Vector3 StepStartPosition;
    private Quaternion StepStartRotation;

    /// <summary>
    /// steering -1 to 1, positive turns right; accel +1 forward, -1 reverse, 0 coasting;
    /// footBrake against the motion brakes it; handBrake 1 brings the car to rest.
    /// </summary>
    public void Move(float steering, float accel, float footBrake, float handBrake)
    {
        // A second call in the same step starts again from the step's start.
        if (ft_StepTime != Time.time)
        {
            ft_StepTime = Time.time;
            StepStartPosition = transform.position;
            StepStartRotation = transform.rotation;
            ft_StepStartSpeed = ft_Speed;
        }
        else
        {
            transform.position = StepStartPosition;
            transform.rotation = StepStartRotation;
            ft_Speed = ft_StepStartSpeed;
        }

        steering = Mathf.Clamp(steering, -1, 1);
        accel = Mathf.Clamp(accel, -1, 1);
        if (handBrake > 0)
        {
            ft_Speed = Mathf.MoveTowards(ft_Speed, 0, ft_BrakeDeceleration * handBrake * Time.deltaTime);
        }
        else if (accel != 0)
        {
            float rate = ft_Speed * footBrake < 0 ? ft_BrakeDeceleration : ft_Acceleration;
            ft_Speed = Mathf.MoveTowards(ft_Speed, accel * ft_TopSpeed, rate * Time.deltaTime);
        }
        else
        {
            ft_Speed = Mathf.MoveTowards(ft_Speed, 0, ft_CoastDeceleration * Time.deltaTime);
        }

        // The turn follows the distance driven, so a car at rest does not turn and a reversing
        // car turns the other way.
        float distance = ft_Speed * Time.deltaTime;
        transform.rotation = Quaternion.AngleAxis(steering * ft_SteerAngle * distance, Vector3.up) * transform.rotation;
        transform.position += transform.forward * distance;
    }
}
