using UnityEngine;

public class CarProtectTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider enter)
    {
        if (enter.tag.Equals("Ground"))
        {
            // Each Ground contact gives the parent body one upward push.
            this.gameObject.GetComponentInParent<Rigidbody>().AddForce(Vector3.up * 100000);
        }
    }
}
