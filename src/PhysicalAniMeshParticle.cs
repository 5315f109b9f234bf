/*
 * Adds to PhysicalAniMesh a method that spawns a copy of EffectParticleSystem at EffectTransform's
 * position and rotation.
 */
using UnityEngine;

public class PhysicalAniMeshParticle : PhysicalAniMesh {

	[SerializeField]
	protected ParticleSystem EffectParticleSystem;
	[SerializeField]
	protected	Transform EffectTransform;
	

	public void PlayEffect()
	{
		Instantiate (EffectParticleSystem,EffectTransform.position , EffectTransform.rotation);	
	}
}
