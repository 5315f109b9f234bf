/*
 * Blinks a set of skinned meshes, keeping them visible for ft_NullTime seconds and then hidden for
 * ft_SeeTime seconds, repeating, with one shared timer reset at each switch.
 */
using UnityEngine;

public class TimeNullAni : MonoBehaviour {
	
	[SerializeField]
	protected float ft_NullTime;
	[SerializeField]
	protected float ft_SeeTime;

	protected float ft_NowTime;
	public bool bl_See = true;
	[SerializeField]
	protected	SkinnedMeshRenderer[] NullAni;

			  
	// Update is called once per frame
	protected virtual void Update () {
	
		NowTime ();
		TimeNullOrSee ();

	}

	protected void NowTime()
	{
		ft_NowTime += Time.deltaTime;
	}

	protected void TimeNullOrSee()
	{
		if (bl_See) {

			if(ft_NowTime>ft_NullTime)
			{
				NullMeshes();
				// Resetting the shared timer at each switch makes each phase measure only its own
				// duration; with values of 2 and 1, the cycle is about 2 s shown and 1 s hidden.
				ft_NowTime = 0;
				bl_See = false;
			}
				}
		else if(ft_NowTime>ft_SeeTime)
		{
			SeeMeshes();
			ft_NowTime = 0;
			bl_See = true;
		}
	}
	public void NullMeshes()
	{
		
		
		for (int int_i = 0; int_i<NullAni.Length; int_i++) {
			
			NullAni[int_i].enabled = false;
			
		}
	}
	public void SeeMeshes()
	{
		
		for (int int_i = 0; int_i<NullAni.Length; int_i++) {
			
			NullAni[int_i].enabled = true;
			
		}
	}
}
