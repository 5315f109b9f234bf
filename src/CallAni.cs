/*
 * Drives the Animator's "Play" bool and one skinned mesh's visibility through public methods;
 * CallAnimator and CallMesh are not assigned here, so they must be set before any call.
 */
using UnityEngine;




[RequireComponent(typeof(Animator))]
public class CallAni : MonoBehaviour {
	protected const string str_SetPlayMethod = "Play";

	public Animator CallAnimator;
	public SkinnedMeshRenderer CallMesh;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CallPlay()
	{
		CallAnimator.SetBool(str_SetPlayMethod,true);	
	}


	public void CallPlayEnd()
	{
		CallAnimator.SetBool(str_SetPlayMethod,false);	
	}

	public void CallSee()
	{
		CallMesh.enabled = true;	
	}
	public void CallNull()
	{
		CallMesh.enabled = false;	
	}
}
