using UnityEngine;

public class PhysicalUI : MonoBehaviour {

	[SerializeField]
	protected int it_ToolNum;
	
	private MainPlay NewToolControl;
	// Use this for initialization
	void Start () {
		
		
		NewToolControl = GameObject.FindGameObjectWithTag("UIControl").GetComponent<MainPlay>();
	}
	
	// Update is called once per frame
	void Update () {
		

	}
	void OnTriggerEnter(Collider enter)
	{
				// Every "CarCrack" contact calls NewGetTool again, so re-entering the trigger
				// hands out it_ToolNum again.
				if(enter.gameObject.tag.Equals("CarCrack"))
				{
						NewToolControl.NewGetTool(it_ToolNum);		
				}
	}
}
