using UnityEngine;

/// <summary>
/// Base of a camera rig that follows a transform moved by physics; the follow runs every physics
/// step.
/// </summary>
public abstract class PivotBasedCameraRig : MonoBehaviour
{
    [SerializeField]
    protected Transform CameraTransform;                  // The transform the rig follows.
    protected Rigidbody TargetRigidbody;                  // Its Rigidbody, for follow-velocity mode.

    void Start()
    {
        // Falls back to the object tagged "Player"; with none the target stays null.
        if (CameraTransform == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                CameraTransform = player.transform;
            }
        }
        if (CameraTransform != null)
        {
            TargetRigidbody = CameraTransform.GetComponent<Rigidbody>();
        }
    }

    void FixedUpdate()
    {
        FollowTarget(Time.deltaTime);
    }

    protected abstract void FollowTarget(float deltaTime);
}
