/*
 * Plays this object's AudioSource when a collider with a Rigidbody enters its trigger, unless the
 * sound is already playing; integer Random.Range(0, n) returns 0 to n-1, giving a
 * one-in-it_RandomToDiDi chance.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CarDiDi : MonoBehaviour {
	
	private AudioSource DiDiAudioSource;
	[SerializeField]
	[Range(1,10000)]
	protected int it_RandomToDiDi = 3;
	// Use this for initialization
	void Awake () {
	
		DiDiAudioSource = gameObject.GetComponent <AudioSource> ();
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider enter)
	{
		if (!DiDiAudioSource.isPlaying) {
						if (Random.Range (0, it_RandomToDiDi).Equals(0)&&enter.gameObject.GetComponent<Rigidbody>()!=null) {
				
								DiDiAudioSource.Play ();	
						}
				}
	}
}
