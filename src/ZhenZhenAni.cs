/*
 * Drives an AniNum integer on the nearest Animator at or above this object. It sets a
 * look-left-right pose every ft_TimeLookLR seconds, a jump when a Rigidbody collider enters the
 * trigger, a cheer for any other collider, and 0 from PlayEnd. CarControlAni calls the same
 * setters from its own trigger.
 */
using UnityEngine;


public class ZhenZhenAni : MonoBehaviour
{	

	private const	string str_AniNum = "AniNum";
	private const int it_NoDo = 0; 
	private const int it_LookLR = 1; 
	private const	int it_Cheer = 2; 
	private const int it_Jump = 3; 
	
	private Animator ZhenZhenAnimator;
	private float ft_Time ;
	public float ft_TimeLookLR = 15;
	// Use this for initialization
	void Start ()
	{
		ZhenZhenAnimator = gameObject.GetComponentInParent<Animator> ();
		if(ZhenZhenAnimator == null)
		{
			Debug.Log("zhenzhen has not an animator");
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		LookLRControl ();
	}
	

	void LookLRControl()
	{
				ft_Time += Time.deltaTime;
		if (ft_Time > ft_TimeLookLR) {
			
			ZhenZhenAnimator.SetInteger(str_AniNum,it_LookLR);
			RestLookLRTime();

				}
	}

	void OnTriggerEnter(Collider enter)
	{
		if (enter.gameObject.GetComponent<Rigidbody>() != null)
		{
			Debug.Log(enter.gameObject.tag);
			SetToJump()	;

				}	
		else
		{
			SetToCheer()	;	

				}
	}



	public void SetToCheer()
	{
					RestLookLRTime ();
		ZhenZhenAnimator.SetInteger(str_AniNum,it_Cheer);
	}
	public void SetToJump()
	{
					RestLookLRTime ();
		ZhenZhenAnimator.SetInteger(str_AniNum,it_Jump);
	}
	public void PlayEnd()
	{
		ZhenZhenAnimator.SetInteger(str_AniNum,it_NoDo);
	}
	
	/// <summary>
	/// Jump and cheer reset this timer, so the idle look waits a full ft_TimeLookLR after either of
	/// them.
	/// </summary>
	private void RestLookLRTime()
	{
		ft_Time = 0;
	}
	
	
}
