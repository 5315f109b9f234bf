/*
 * Reports tool number it_ToolNum to the MainPlay component on the UIControl-tagged object whenever
 * a collider tagged str_PlayerTag enters this trigger, optionally playing a clip through an
 * AudioSource that Awake adds.
 */
using UnityEngine;

public class ColliderGetTool : MonoBehaviour {
	
	[SerializeField]
	protected int it_ToolNum;

	[SerializeField]
	protected bool bl_PlayAudio;
	protected AudioSource AudioSource;
	[SerializeField]
	protected AudioClip AudioClip;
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
		NewToolControl = GameObject.FindGameObjectWithTag("UIControl").GetComponent<MainPlay>();
		
		
	}
	
	// Update is called once per frame
	protected void Update () {
		
	}
	
	protected virtual void OnTriggerEnter(Collider enter)
	{
		if(enter.gameObject.tag.Equals(str_PlayerTag))
		{
			NewToolControl.NewGetTool(it_ToolNum);		

						if(bl_PlayAudio)
						{
							// The isPlaying check keeps repeated triggers from restarting a clip
							// that is still sounding.
							if(!AudioSource.isPlaying)
									AudioSource.Play();
								}
		}
	}
}
