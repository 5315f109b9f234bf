using UnityEngine;

public class PicUIButtonControl : MonoBehaviour
{

    public GameObject Canvas;

    void Start()
    {
        // Reparents under Canvas on start; the object keeps its world position.
        gameObject.transform.parent = Canvas.transform;
    }
	
	// Update is called once per frame
	void Update()
    {
	}
}
