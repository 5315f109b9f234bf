using UnityEngine;

public class CameraSideFollow : MonoBehaviour {

	public float ft_FollowX;
	public float ft_FollowZ;
	public GameObject Target;
	//the local distance from camera and target
	
	
	
	private float ft_MoveFollowX;
	private float ft_MoveFollowZ;

	// Use this for initialization
	void Start () {
	
		if(Target != null)
		{
				}
		else{
			
			Debug.Log("no target to follow!");	
			
				}
	
	}
	
	// Update is called once per frame
	void Update () {
			
		if (Target != null)
			Follow ();
		
	
	}
	void Follow()
	{
		
			// The camera settles where these gaps are zero, at target x + ft_FollowX and target z
			// + ft_FollowZ.
			ft_MoveFollowX = Target.transform .position.x - transform.position.x + ft_FollowX;
			ft_MoveFollowZ = Target.transform .position.z - transform.position.z+ ft_FollowZ;
				
				// Translate works in local space. The world-z gap drives local x, and the world-x
				// gap drives local y and z together. Speed is proportional to the gap, so a 2-unit
				// gap moves 2 * deltaTime.
				if(ft_MoveFollowZ!=0)
						transform.Translate(ft_MoveFollowZ*Time.deltaTime,0,0);
				if (ft_MoveFollowX != 0)
						transform.Translate (0, -ft_MoveFollowX*Time.deltaTime, -ft_MoveFollowX*Time.deltaTime);
		
	}
}
