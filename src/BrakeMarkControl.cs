/*
 * Fades a brake mark by lowering its material alpha a fixed step each frame, and destroys the
 * object once it is nearly transparent.
 */
using UnityEngine;

public class BrakeMarkControl : MonoBehaviour {

    private float ft_Time = 0;
    public float DestoryTime = 1;
    // Use this for initialization
    void Start () {
        ft_Time = 255;
    }
	
	// Update is called once per frame
	void Update () {
        // With DestoryTime 1, ft_Time runs 255, 254, and so on, and drops below 51 (alpha 0.2) on
        // frame 205, so the fade speed depends on frame rate, not seconds.
        if(ft_Time>DestoryTime * 2)
        {
            ft_Time-=  DestoryTime;
        }
        else
        {
            ft_Time = 0;
        }
        this.GetComponent<Renderer>().material.color = Color255(255,255,255,ft_Time);

        if (this.GetComponent<Renderer>().material.color.a<0.2f)
        {
            Destroy(this.gameObject);
        }
    }


    private static Color Color255(float r, float g, float b, float a)
    {
        return new Color(r / 255, g / 255, b / 255, a / 255);
    }
}
