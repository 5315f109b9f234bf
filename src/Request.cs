/*
 * Spawns AniGameObject[i] above the player, rotated against the main camera's yaw, whenever NewAni
 * is called, as CallNewAni does through SendMessage.
 */
using UnityEngine;

public class Request : MonoBehaviour {


	public GameObject[] AniGameObject;
	private GameObject Player;
	private GameObject MainCamera;
	private CameraNoRotateFollow MainCameraCameraNoRotateFollow;
	public float RaiseCar = 4;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag("Player");
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		MainCameraCameraNoRotateFollow = MainCamera.GetComponent<CameraNoRotateFollow> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NewAni(int i)
	{
		Vector3 Pos = new Vector3 (Player.transform.position.x, Player.transform.position.y + RaiseCar,
		                           Player.transform.position.z);

		Quaternion Qua = Quaternion.identity ;

		// For a camera yaw r this reduces to -(2r + 90) degrees; for example, an r of 30 gives
		// -150.
		Qua.eulerAngles = new Vector3 (0, -MainCameraCameraNoRotateFollow.GetTargetRotate ()
		                               - (MainCameraCameraNoRotateFollow.GetTargetRotate () + 90), 0);
	

		// An index outside AniGameObject throws IndexOutOfRangeException.
		Instantiate (AniGameObject [i], Pos,Qua);


	}
}
