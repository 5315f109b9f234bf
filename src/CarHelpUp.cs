/*
 * Lifts a car upright after a CarHelp request: each physics step resets its rotation and raises it
 * for about one second, while trigger contact with objects tagged NoSeeWall holds the lift back.
 */
using UnityEngine;

public class CarHelpUp : MonoBehaviour {
    protected const float ft_MaxHelpTime = 1;//最大帮助时间
    protected const float ft_HelpUpSpeed = 5;//帮助提供速度
    protected bool bl_Help = false;
    protected float ft_HelpTime = 0;
    [SerializeField]
    protected string NoSeeWall = "NoSeeWall";//判定位置
    public bool bl_CanHelp = true;
    // Use this for initialization
    void Start () {
	
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals(NoSeeWall))
        {
            bl_CanHelp = false;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag.Equals(NoSeeWall))
        {
            bl_CanHelp = false;
        }
    }
    /// <summary>
    /// Leaving the tagged volume allows help again, and a lift that was pending or paused goes on
    /// from its stored time.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals(NoSeeWall))
        {
            bl_CanHelp = true;
        }
    }

    // Update is called once per frame
    protected virtual void FixedUpdate () {
        CarHelpUpTranslate();
	}

    public void CarHelp()
    {
        if (!bl_Help && bl_CanHelp)
        {
            bl_Help = true;
        }
    }

    protected void CarHelpUpTranslate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so at speed 5 for just over 1
        // second the car rises about 5 units before bl_Help and the timer reset.
        if (bl_Help && bl_CanHelp)
        {
            this.gameObject.transform.rotation = Quaternion.identity;

            this.gameObject.transform.Translate(0, ft_HelpUpSpeed * Time.deltaTime, 0);
            ft_HelpTime += Time.deltaTime;
            if (ft_HelpTime > ft_MaxHelpTime)
            {
                bl_Help = false;
                ft_HelpTime = 0;
            }

        }
    }
}
