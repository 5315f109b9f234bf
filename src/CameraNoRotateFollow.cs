/*
 * Places the camera a fixed distance behind a target at a yaw of targetRotate, with damped height,
 * aiming at a position predicted ahead of the target. FixedUpdate smooths the target's per-step
 * displacement and extrapolates it into targetEstimatePosition, and LateUpdate builds the camera
 * pose around that estimate. The button handlers turn the yaw in 30-degree steps, and Request
 * reads the yaw through GetTargetRotate.
 */
using UnityEngine;

public class CameraNoRotateFollow : MonoBehaviour {

	[SerializeField]
	protected Transform target;

		[SerializeField]
	protected float distance = 6.0f;
		[SerializeField]
	protected  float height = 10.0f;

	[SerializeField]
	protected float heightDamping = 5;
	[SerializeField]
	protected float rotationDamping = 5;

	[SerializeField]
	protected float ft_MoveSpeed = 1;


	[SerializeField]
	[Range(1,5)]
	protected	float CameraEstimateSmooth = 3;

	[SerializeField]
	protected	float targetRotate;


	private GameObject ButtonCameraLeft;

	private GameObject ButtonCameraRight;
	
	private Vector3 targetLastPosition ;
	
	private Vector3 targetNowPosition ;
	
	private Vector3 targetMovePosition ;

	private Vector3 targetEstimatePosition;

	private Vector3 targetMoveLastPosition ;
	public	float CameraEstimateSpeed = 20;
	// Use this for initialization
	void Start () {

		if (target == null) {
						
			target = GameObject.FindGameObjectWithTag("Player").transform;

				}
				
		RestPosition ();


	
	}
	
	void FixedUpdate(){

	


		// Exponentially smooths the displacement since the last physics step; with
		// CameraEstimateSmooth 3 and a 0.02 s fixed step, each new sample gets a weight of 0.06.
		targetMovePosition = Vector3.Lerp(targetMoveLastPosition,target.position-targetLastPosition,CameraEstimateSmooth*Time.deltaTime);
	
		// Extrapolates ahead: a smoothed step of 0.1 units times CameraEstimateSpeed 20 puts the
		// aim point 2 units ahead of the target.
		targetEstimatePosition = target.position + targetMovePosition * CameraEstimateSpeed;

		targetMoveLastPosition = targetMovePosition;
		targetLastPosition = target.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
			LookAtTargetMove ();

	
	}
	
	public void SetTarget(Transform TransformTarget)
	{
		target = TransformTarget;
	}
	
	public Transform GetTarget()
	{
		return target;	
	}
	
	public Vector3 GetCameraTarget()
	{
		
		return targetEstimatePosition;
	}
	
	void LookAtTarget(){
		
		if(!target) return; 
		
		float wantedHeight = targetNowPosition.y + height;
		
		float currentHeight = transform.position.y;
		
		
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
		
		
		Quaternion currentRotation = Quaternion.Euler(0, targetRotate, 0);
		
		transform.position =  targetNowPosition ;
		
		transform.position -= currentRotation * Vector3.forward * distance;
		
		transform.position  = new Vector3(transform.position.x,currentHeight,transform.position.z);
		transform.LookAt(targetNowPosition);
		
		
	}
	void LookTargetNoMove(){
		

				float wantedHeight = target.position.y + height;
				float currentHeight = transform.position.y;
		
		
				// Damp the height
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		
		
				Quaternion currentRotation = Quaternion.Euler (0, targetRotate, 0);
		
				transform.position = target.position;
		
				transform.position -= currentRotation * Vector3.forward * distance;
		
				transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
				transform.LookAt (target);
		
		

	}
	
	void LookAtTargetMove(){
		
		
		float wantedHeight = targetEstimatePosition.y + height;
		float currentHeight = transform.position.y;
		
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);
		
		
		Quaternion currentRotation = Quaternion.Euler(0, targetRotate, 0);
		
		transform.position = targetEstimatePosition;
		
		// Backs off distance units along the yaw direction, so a targetRotate of 0 puts the camera
		// on the target's -Z side.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Only the height is damped; X and Z follow the estimate directly each frame.
		transform.position  = new Vector3(transform.position.x,currentHeight,transform.position.z);
		transform.LookAt(targetEstimatePosition);
		
		
		
		
	}
	
	
	/// <summary>
	/// These handlers take a GameObject argument and are not called in this file; each click turns
	/// the orbit by 30 degrees.
	/// </summary>
	void ButtonCameraLeftOnClick(GameObject button)
	{
		targetRotate += 30;
	}
	
	
	
	
	void ButtonCameraRigthOnClick(GameObject button)
	{
		targetRotate -= 30;
	}
	
	public float GetTargetRotate()
	{
		return targetRotate;
	}


	/// <summary>
	/// Seeds the last position and a zero displacement so the first FixedUpdate sees no jump from
	/// the origin, then places the camera once around the current position.
	/// </summary>
	void RestPosition()
	{
		targetNowPosition  = target.position;
		
		targetLastPosition = target.position;
		
		targetMovePosition = new Vector3 (0.0f, 0.0f, 0.0f);
		
		targetMoveLastPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		LookAtTarget ();
	}
}
