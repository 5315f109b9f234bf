/*
 * Spins a wheel mesh about its X axis to match how far it moved, and exposes its transform and the
 * ground contact point.
 */
using UnityEngine;

public class WheelMeshControl : MonoBehaviour
{
    [SerializeField]
    protected float ft_WheelRadius = 0.1f;
    protected float ft_WheelSpeed;
    protected Vector3 LastPos=new Vector3();

    // Use this for initialization
    void Start()
    {
        // A zero radius is reset to 0.1, as the speed formula divides by it.
        if (ft_WheelRadius.Equals(0f))
        {
            ft_WheelRadius = 0.1f;
        }
        LastPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation uses the speed measured in the previous frame, since CalculateSpeed runs after
        // it.
        WheelRotate();
        CalculateSpeed();
    }

    protected void WheelRotate()
    {
        gameObject.transform.Rotate(Vector3.right * ft_WheelSpeed);
    }
    protected void CalculateSpeed()
    {
        // Distance over circumference, times 360, gives degrees: radius 0.1 and a move of 0.0628
        // give 0.0628 × 360 / 0.628 = 36°.
        ft_WheelSpeed = (Vector3.Distance(gameObject.transform.position, LastPos) * 360f) / (Mathf.PI * 2 * ft_WheelRadius);
        LastPos = gameObject.transform.position;
    }
    public Vector3 Position
    {
        set
        {
            gameObject.transform.position = value;
        }
        get
        {
            return gameObject.transform.position;
        }
    }
    public Quaternion Rotation
    {
        set
        {
            gameObject.transform.rotation = value;
        }
        get
        {
            return gameObject.transform.rotation;
        }
    }
    public Vector3 HitGroundPosition
    {
        get
        {
            // One radius straight below the centre in world Y.
            return new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - ft_WheelRadius, gameObject.transform.position.z);
        }

    }


}
