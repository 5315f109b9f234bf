using UnityEngine;

public class CarControlAni : MonoBehaviour {
	[SerializeField]
	private  GameObject ZhenZhen;
	private ZhenZhenAni CarZhenZhenAni;

	// Use this for initialization
	void Start () {
		CarZhenZhenAni = ZhenZhen.GetComponent<ZhenZhenAni> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider enter)
	{
		// A collider with a Rigidbody makes the mascot jump. Any other collider makes it cheer.
		if(enter.gameObject.GetComponent<Rigidbody>()!=null)
		{
			CarZhenZhenAni.SetToJump();
		}	
		else
		{
			CarZhenZhenAni.SetToCheer();	
		}
	}
}
