/*
 * Caches the Rigidbody in Awake and sets its centre of mass in Start; both are virtual for
 * subclasses to extend.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RigidbodyControl : MonoBehaviour
{
    [SerializeField]
    protected Vector3 MassCenter;
    protected Rigidbody RigidBodyToControl;

    protected virtual void Awake()
    {
        RigidBodyToControl = gameObject.GetComponent<Rigidbody>();
    }
    protected virtual void Start()
    {
        RigidBodyToControl.centerOfMass = MassCenter;
    }

    void Update()
    {

    }
}
