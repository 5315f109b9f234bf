/*
 * Keeps the XZ position of the last point hit on a Ground-tagged collider under the mouse or
 * touch, starting from ClickIniTarget's position, and exposes it through ClickScreenToWorldPosXZ.
 */
using UnityEngine;

public class CameraClickScreen : MonoBehaviour {
	
	public GameObject ClickIniTarget;
	public string str_ClickGroundTag = "Ground";
	private Vector2 ClickWorldPosXZ;
	
	private float CameraZPos;
	private float ft_SinAngle;


	// Use this for initialization
	void Start () {
	
		ClickWorldPosXZ = new Vector2(ClickIniTarget.transform .position.x,ClickIniTarget.transform .position.z);



		
			}
	
	// Update is called once per frame
	void Update () {
	
			ClickScreenWorldPos ();

	}
	
	void OnGUI()
	{

	}
	
	void ClickScreenWorldPos()
	{
		//phone or pad
		if (Input.touchCount > 0) {
			
			RayGetGroundPoint ();

		}
		//PC.mac
		else if(Input.GetMouseButton(0)){
		
			
			
			RayGetGroundPoint ();
			
		}	
		
		
	}
	
	void RayGetGroundPoint()
	{
		

		RaycastHit[] hits;
		// Input.mousePosition is used for touches too; Unity by default mirrors the first touch
		// into it.
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

		hits  = Physics.RaycastAll (ray);
				
				foreach (RaycastHit hit in hits) {
			
						// RaycastAll returns hits in no set order, so with several ground hits the
						// last one in the array wins.
						if (hit.transform.CompareTag(str_ClickGroundTag)) {
				ClickWorldPosXZ = new Vector2(hit.point .x,hit.point .z);
					}	
				}
	}

	public Vector2 ClickScreenToWorldPosXZ{
		
		get{ return ClickWorldPosXZ ; }
	}
}
