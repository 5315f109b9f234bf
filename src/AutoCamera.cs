using UnityEngine;

public class AutoCamera : PivotBasedCameraRig
{
    // This script is designed to be placed on the root object of a camera rig,
    // comprising 3 gameobjects, each parented to the next:

    // 	Camera Rig
    // 		Pivot
    // 			Camera

    [SerializeField]
    private bool bl_FollowVelocity = false;                // Whether the rig will rotate in the direction of movement.
    /// <summary>
    /// Kept only from follow-rotation mode and starts at 0.
    /// </summary>
    private float ft_LastFlatAngle;                        // The relative angle of the target and the rig from the previous frame.
    private float ft_CurrentTurnAmount;                    // How much to turn the camera
    private float ft_TurnSpeedVelocityChange;              // The change in the turn speed velocity

    [SerializeField]
    private float ft_MoveSpeed = 3f;                      // How fast the rig will move to keep up with target's position.
    [SerializeField]
    private float ft_TurnSpeed = 1f;                      // How fast the rig will turn to keep up with target's rotation.
    [SerializeField]
    private float ft_RollSpeed = 0.2f;                    // How fast the rig will roll (around Z axis) to match target's roll.
    [SerializeField]
    private bool bl_FollowTilt = true;                    // Whether the rig will tilt (around X axis) with the target.
    [SerializeField]
    private float ft_SpinTurnLimit = 90;                  // The threshold beyond which the camera stops following the target's rotation.
    // (used in situations where the camera is reversing, to avoid spinning.)
    [SerializeField]
    private float ft_TargetVelocityLowerLimit = 4f;       // the minimum velocity above which the camera turns towards the object's velocity.
    [SerializeField]
    private float ft_SmoothTurnTime = 0.2f;               // the smoothing for the camera's rotation

    /// <summary>
    /// Persists between frames and is slerped toward targetUp. An ft_RollSpeed of 0 or below snaps
    /// it to world up.
    /// </summary>
    private Vector3 RollUp = Vector3.up;                  // The roll of the camera around the z axis ( generally this will always just be up )

    protected override void FollowTarget(float deltaTime)
    {
        // if no camera, or no time passed then we quit early, as there is nothing to do
        if (!(deltaTime > 0) || CameraTransform == null)
        {
            // Zero or negative deltaTime also returns here, so the spin-speed division below never
            // divides by zero.
            return;
        }

        // Defaults come from CameraTransform's axes. Velocity mode may replace the forward.
        var targetForward = CameraTransform.forward;
        var targetUp = CameraTransform.up;

        if (bl_FollowVelocity && Application.isPlaying)
        {
            // in follow velocity mode, the camera's rotation is aligned towards the object's velocity direction
            // but only if the object is traveling faster than a given threshold.

            if (TargetRigidbody.velocity.magnitude > ft_TargetVelocityLowerLimit)
            {
                // velocity is high enough, so we'll use the target's velocty
                targetForward = TargetRigidbody.velocity.normalized;
                // In velocity mode the roll target is always world up, so the rig never rolls with
                // the object.
                targetUp = Vector3.up;
            }
            else
            {
                targetUp = Vector3.up;
            }
            // The turn amount eases toward full (1) over about ft_SmoothTurnTime seconds, whatever
            // the speed.
            ft_CurrentTurnAmount = Mathf.SmoothDamp(ft_CurrentTurnAmount, 1, ref ft_TurnSpeedVelocityChange, ft_SmoothTurnTime);
        }
        else
        {
            // we're in 'follow rotation' mode, where the camera rig's rotation follows the object's rotation.

            // This section allows the camera to stop following the target's rotation when the target is spinning too fast.
            float currentFlatAngle = Mathf.Atan2(targetForward.x, targetForward.z)*Mathf.Rad2Deg;
            if (ft_SpinTurnLimit > 0)
            {
                // Yaw speed in degrees per second. DeltaAngle handles wrap-around, so 350 to 10
                // counts as 20 degrees, not 340.
                var targetSpinSpeed = Mathf.Abs(Mathf.DeltaAngle(ft_LastFlatAngle, currentFlatAngle))/deltaTime;
                // The bounds are reversed, so slow spins give 1 and fast spins give 0. With a
                // limit of 90: 67.5 deg/s or less gives 1, 78.75 gives 0.5, and 90 or more gives
                // 0.
                var desiredTurnAmount = Mathf.InverseLerp(ft_SpinTurnLimit, ft_SpinTurnLimit*0.75f, targetSpinSpeed);
                // A smooth time of 0.1 s when reducing and 1 s when increasing, so the rig stops
                // following a spin faster than it resumes.
                var turnReactSpeed = (ft_CurrentTurnAmount > desiredTurnAmount ? .1f : 1f);
                if (Application.isPlaying)
                {
                    ft_CurrentTurnAmount = Mathf.SmoothDamp(ft_CurrentTurnAmount, desiredTurnAmount,
                                                            ref ft_TurnSpeedVelocityChange, turnReactSpeed);
                }
                else
                {
                    // for editor mode, smooth damp will not work without playing, so we do this
                    ft_CurrentTurnAmount = desiredTurnAmount;
                }
            }
            else
            {
                // A limit of zero or below turns spin detection off and always follows fully.
                ft_CurrentTurnAmount = 1;
            }
            // Stored only in this branch. The next spin-speed reading compares against this value.
            ft_LastFlatAngle = currentFlatAngle;
        }

        // camera position moves towards target position:
        transform.position = Vector3.Lerp(transform.position, CameraTransform.position, deltaTime*ft_MoveSpeed);

        // camera's rotation is split into two parts, which can have independend speed settings:
        // rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
        if (!bl_FollowTilt)
        {
            // Dropping y removes pitch, so only yaw is followed.
            targetForward.y = 0;
            // Looking straight up or down leaves a zero vector, which LookRotation cannot use, so
            // the rig keeps its own forward.
            if (targetForward.sqrMagnitude < float.Epsilon)
            {
                targetForward = transform.forward;
            }
        }
        // Uses last frame's RollUp. RollUp is updated afterwards for the next frame.
        var rollRotation = Quaternion.LookRotation(targetForward, RollUp);

        // and aligning with the target object's up direction (i.e. its 'roll')
        RollUp = ft_RollSpeed > 0 ? Vector3.Slerp(RollUp, targetUp, ft_RollSpeed*Time.deltaTime) : Vector3.up;
        // The factor is ft_TurnSpeed * turn amount * deltaTime; 1 * 1 * 0.02 moves 0.02 of the
        // remaining angle. A turn amount of 0 freezes rotation.
        transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, ft_TurnSpeed*ft_CurrentTurnAmount*deltaTime);
    }
}
