/*
 * Asks a scene object named NewAniChange to spawn animation number it_NewAniNum when a collider
 * tagged CarCrack enters this trigger. It fires once, or again after a ten-second cooldown when
 * bl_CanRepeat is set.
 */
using UnityEngine;
public class CallNewAni : MonoBehaviour {
	
	private	const string str_NewAni = "NewAni";
	public int it_NewAniNum;
	public bool bl_CanRepeat;

	private GameObject NewAniChange;
	private float ft_RepeatTime;
	private bool bl_TriggerRepeat;
	private float ft_RepeatResumeTime = 10f;
	// Use this for initialization
	void Awake () {
		NewAniChange = GameObject.Find ("NewAniChange");
	}
	void Start () {
		if (NewAniChange == null) {
						Debug.Log ("no NewAniChange");		
				}	
	}

	// Update is called once per frame
	void Update () {
	
		CheckRepeat ();
	}
	void OnTriggerEnter(Collider enter)
	{
		if(enter.gameObject.tag.Equals ("CarCrack")&&!bl_TriggerRepeat)
		{
			bl_TriggerRepeat = true;
			// SendMessage invokes a NewAni method on that object's components, such as
			// Request.NewAni, passing the number as its argument.
			NewAniChange.SendMessage(str_NewAni, it_NewAniNum);	
		}
	}

	void CheckRepeat()
	{

		if (bl_CanRepeat) {

			if(bl_TriggerRepeat){
					ft_RepeatTime += Time.deltaTime;
				if(ft_RepeatTime>=ft_RepeatResumeTime){
					bl_TriggerRepeat = false;
					ft_RepeatTime = 0;
				}

			}

				}	

	}


}
