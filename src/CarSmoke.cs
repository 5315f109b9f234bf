/*
 * Spawns a copy of the smoke prefab at SmokePos every ft_TimeNewSmoke seconds, counted with a
 * frame-time accumulator.
 */
using UnityEngine;

public class CarSmoke : MonoBehaviour {

    private float ft_NowTime = 0;
    [SerializeField]
    protected float ft_TimeNewSmoke = 3;
    [SerializeField]
    protected GameObject SmokeParticleSystem;
    [SerializeField]
    protected Transform SmokePos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        NewCarSmoke();
	}

    protected void NewCarSmoke()
    {
        ft_NowTime += Time.deltaTime;
        if(ft_NowTime > ft_TimeNewSmoke)
        {
           Instantiate(SmokeParticleSystem, SmokePos.position, SmokePos.rotation);
            // Resetting to 0 drops any time past the threshold, so each interval runs slightly
            // longer than ft_TimeNewSmoke.
            ft_NowTime = 0;
        }
    }
}
