/*
 * Spawns the car stored under "SelectCarNum" at that car's position with one shared rotation, and
 * can hand it to the main camera's follower as its target.
 */
using UnityEngine;

public class NewThing : MonoBehaviour
{
    [SerializeField]
    protected GameObject[] CanSelectPlayers;
    private int it_UserSelect;
    [SerializeField]
    protected Vector3[] NewPlayerPosition;
    [SerializeField]
    protected Quaternion NewPlayerQuaternion = new Quaternion(0, 0, 0, 1);
    private GameObject NowPlayer;
    [SerializeField]
    protected bool bl_CameraTarget;

    void Awake()
    {
        it_UserSelect = PlayerPrefs.GetInt("SelectCarNum");
        // An index past the prefab list falls back to car 0; NewPlayerPosition must have an entry
        // for each prefab.
        if (it_UserSelect < CanSelectPlayers.Length)
        {
            NowPlayer = Instantiate(CanSelectPlayers[it_UserSelect], NewPlayerPosition[it_UserSelect], NewPlayerQuaternion);
        }
        else
        {
            NowPlayer = Instantiate(CanSelectPlayers[0], NewPlayerPosition[0], NewPlayerQuaternion);
        }
        if (bl_CameraTarget)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraNoRotateFollow>().SetTarget(NowPlayer.transform);

        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
