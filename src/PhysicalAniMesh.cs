/*
 * Extends PhysicalAni with a set of skinned meshes that are shown when the trigger fires and
 * hidden when PlayEnd runs, plus methods to show or hide all of them or a single one by index.
 */
using UnityEngine;

public class PhysicalAniMesh : PhysicalAni {

	/// <summary>
	/// SetMesh takes 0 to show every mesh and 1 to hide them; any other value leaves the meshes
	/// unchanged.
	/// </summary>
	private const int Yes = 0;
	private const int Not = 1;
	
	[SerializeField]
	protected SkinnedMeshRenderer[] AniMeshes;
	
	public void SetMesh(int CanSeeOrNot)
	{
		switch (CanSeeOrNot) {
		case Yes:
			for (int int_i = 0; int_i<AniMeshes.Length; int_i++) {

				AniMeshes[int_i].enabled = true;
				
			}
			break;
		case Not:
			for (int int_i = 0; int_i<AniMeshes.Length; int_i++) {
				
				AniMeshes[int_i].enabled = false;
				
			}
			break;
		default:
			break;
		}
		
	}
	public void SeeMeshes()
	{
		for (int int_i = 0; int_i<AniMeshes.Length; int_i++) {
			
			AniMeshes[int_i].enabled = true;
			
		}
	}
	public void NullMeshes()
	{
		for (int int_i = 0; int_i<AniMeshes.Length; int_i++) {

			AniMeshes[int_i].enabled = false;
			
		}
	}

	public void See(int MeshNum)
	{
		AniMeshes [MeshNum].enabled = true;	
	}
	public void Null(int MeshNum)
	{
				AniMeshes [MeshNum].enabled = false;	
	}
	protected override void OnTriggerEnter(Collider enter)
	{
		base.OnTriggerEnter (enter);
		SeeMeshes ();
	}
	public override void PlayEnd()
	{
				
				NullMeshes ();
				base.PlayEnd ();
		
	}

	/// <summary>
	/// Ends the animation like PlayEnd does, but leaves the meshes visible afterwards.
	/// </summary>
	public void PlayEndSeeMeshes()
	{
		base.PlayEnd ();
		SeeMeshes ();
	}

}
