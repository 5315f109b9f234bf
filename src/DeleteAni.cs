/*
 * Destroys this object either when AniOver is called or after ft_OverTime seconds when bl_TimeOver
 * is set. With bl_NewCamera, it disables the player's CarUserTransform for its lifetime and
 * re-enables it before destruction.
 */
using UnityEngine;

public class DeleteAni : MonoBehaviour {
	[SerializeField]
	private bool bl_TimeOver;
	[SerializeField]
	private float ft_OverTime;
	[SerializeField]
	private bool bl_NewCamera;
	private CarUserTransform PlayerCarUserTransform;
	private float ft_AniNowTime;
	// Use this for initialization
	void Start () {
	
		if (bl_NewCamera) {

			PlayerCarUserTransform = GameObject.FindGameObjectWithTag ("Player").GetComponent<CarUserTransform> ();
			PlayerCarUserTransform.enabled = false;
						}
	}
	
	// Update is called once per frame
	void Update () {
		AniTimeOver ();
	}



	public void AniOver()
	{
		// With bl_TimeOver set, AniOver does nothing, so only the timer ends the object.
		if (!bl_TimeOver) {
			
			if (bl_NewCamera) {
				
				PlayerCarUserTransform.enabled = true;
			}
			Destroy(gameObject);
				   }
	}

	void AniTimeOver()
	{
		if (bl_TimeOver) {
			ft_AniNowTime+=Time.deltaTime;
			if(ft_AniNowTime>=ft_OverTime)
			{	

				if (bl_NewCamera) {
					
					PlayerCarUserTransform.enabled = true;
				}
				Destroy (gameObject);			
					}
			
						}
	}



}
