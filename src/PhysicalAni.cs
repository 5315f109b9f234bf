/*
 * Starts a parent Animator's Play state when a collider tagged str_PlayerTag enters this trigger,
 * optionally showing a sub-object, reporting a tool to MainPlay, choosing a random PlayNum clip
 * and playing audio. PlayEnd resets those Animator parameters. When PlayManyAni is set, Update
 * runs a one-second lockout after each random pick, so rapid retriggers keep the same clip.
 */
using UnityEngine;

public class PhysicalAni : MonoBehaviour {

	protected const	string str_SetPlayMethod = "Play";
	protected const	string str_SetPlayNumMethod = "PlayNum";
	protected const float ft_TriggerTime = 1;
	[SerializeField]
	protected bool SubRenderer;
	[SerializeField]
	protected GameObject SubGameObject;

	[SerializeField]
	protected bool PlayManyAni;
	[SerializeField]
	protected int AniCount;

	[SerializeField]
	protected bool bl_NewTool;
	[SerializeField]
	protected int it_ToolNum;
	
	[SerializeField]
	protected bool bl_PlayAudio;
	protected AudioSource AudioSource;
	[SerializeField]
	protected AudioClip AudioClip;
	
	protected int it_NowAniNum;
	protected bool bl_CanSelectAni = true;
	protected float ft_WaiteTriggerTime;
	
	protected MainPlay NewToolControl;

	[SerializeField]
	protected string str_PlayerTag = "CarCrack";

	// Use this for initialization
	protected void Awake()
	{
		
		if (bl_PlayAudio) {
		
			AudioSource = gameObject.AddComponent<AudioSource >();
			AudioSource .clip = AudioClip;
				}
	}
	
	protected void Start () {
		
		if (bl_NewTool) {
			
			NewToolControl = GameObject.FindGameObjectWithTag ("UIControl").GetComponent<MainPlay> ();
		
				}	
	}
	
	// Update is called once per frame
	protected void Update () {
			

		if (PlayManyAni) {
			
			WaiteTrigger();		
			

				}
		
		
		
	
	}

	protected virtual void OnTriggerEnter(Collider enter)
	{
		if(enter.gameObject.tag.Equals(str_PlayerTag))
		{
			if(SubRenderer)
				SubGameObject.SetActive(true);
			
			// GetComponentInParent searches this object first and then its ancestors.
			gameObject.GetComponentInParent<Animator> ().SetBool (str_SetPlayMethod,true);
			
			if(bl_NewTool)
				NewToolControl.NewGetTool(it_ToolNum);
			
			if(PlayManyAni && bl_CanSelectAni)
			{
				
				// Integer Random.Range excludes the maximum, so an AniCount of 3 yields 1, 2 or 3;
				// the value 0 is left for PlayEnd's reset.
				it_NowAniNum = Random.Range(1,AniCount+1);
				bl_CanSelectAni = false;	
				
				Debug.Log(it_NowAniNum);
				gameObject.GetComponentInParent<Animator>().SetInteger(str_SetPlayNumMethod,it_NowAniNum);			
				
				
			}
			if(bl_PlayAudio)
			{
				if(!AudioSource.isPlaying)
					AudioSource.Play();
			}
		}
	}
	
	
	public virtual void PlayEnd()
	{
		if(SubRenderer)
			SubGameObject.SetActive(false);
		
		gameObject.GetComponent<Animator> ().SetBool (str_SetPlayMethod,false);
		
			 if(PlayManyAni)
				gameObject.GetComponent<Animator>().SetInteger(str_SetPlayNumMethod,0);			

	}
	protected void WaiteTrigger()
	{
		if(!bl_CanSelectAni)
		{
			ft_WaiteTriggerTime+=Time.deltaTime;
			
			// The comparison is strictly greater, so the lockout lasts just over ft_TriggerTime
			// seconds of accumulated frame time after the pick.
			if(ft_WaiteTriggerTime>ft_TriggerTime)
			{
				bl_CanSelectAni = true;
				ft_WaiteTriggerTime = 0;
				
				
			}
		}	
	}


}
