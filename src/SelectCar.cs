/*
 * Shows one car at a time from SelectCars at NewCarPos, and lets buttons step through the list or
 * jump to an index while horizontal drags turn the car. Each Update greys the Up and Next images
 * at the list ends and runs two deferred scene loads. LoadUpScene and LoadNextScene play the
 * second AudioSource and set a flag; the scene changes on the first Update after that sound stops.
 * The chosen index is written to PlayerPrefs under "SelectCarNum" in Start and again just before
 * the next scene loads. Indices 0 and 1 of the AudioSource array are used, so two sources are
 * expected on the object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class SelectCar : MonoBehaviour
{
    private const string str_UpSceneName = "Load1StartButton";          //上個場景
    private const string str_NextSceneName = "Load4SelectGround";       //下個場景
    private const string str_SaveSelectCarName = "SelectCarNum";        //存取檔名稱
    [SerializeField]
    protected GameObject[] SelectCars;                      //載入的所有汽車
    [SerializeField]
    protected Transform NewCarPos;                          //產生車輛的位置

    [SerializeField]
    protected string str_TagCarName = "UICar";              //Tag名稱

    public Image ButtonNextCar;                             //決定時的按鈕
    public Image ButtonUpCar;                               //上一原按鈕

    private GameObject GameObjectNowCar;                    //現在汽車
    private int NowCarNum;                                  //現在汽車號碼
    /// <summary>
    /// The button flags mirror the current tint, so each colour is written only when the state
    /// actually changes.
    /// </summary>
    private bool bl_ButtonNextCar;                          //決定選車的按鈕 是否可用
    private bool bl_ButtonUpCar;                            //上個按鈕 是否可用
    private Color ButtonUseColor = new Color(1, 1, 1, 1);      //按鈕可用時是白色
    private Color ButtonNoUseColor = new Color(0.5f, 0.5f, 0.5f, 0.8f);    //按鈕不可用時時灰色

    private AudioSource[] ButtonAudioSource;
    /// <summary>
    /// At most one of these becomes true, because each setter checks both flags first.
    /// </summary>
    private bool bl_LoadUpScene;
    private bool bl_LoadNextScene;

    void Awake()
    {
        // Array order follows the order of the components on the object: [0] is the step sound and
        // [1] is the scene sound.
        ButtonAudioSource = gameObject.GetComponents<AudioSource>();
        bl_ButtonNextCar = true;
        bl_ButtonUpCar = true;
        NowCarNum = 0;
    }

    // Use this for initialization
    void Start()
    {
        //第一個車子
        if (SelectCars.Length > 0)
            GameObjectNowCar = Instantiate(SelectCars[NowCarNum], NewCarPos.position, NewCarPos.rotation);
        // Saves the starting index 0, so the next scene has a value even if the user never changes
        // the car.
        SaveSelectCar();
    }

    // Update is called once per frame
    void Update()
    {
        UIButtonControl();
        LoadUpScenePlayEnd();
        LoadNextScenePlayEnd();
    }

    //產生按鈕選擇的車子
    public void NewCar(int CarNum)
    {
        // No range check or sound here, unlike NewNextCar and NewUpCar; the index must be within
        // SelectCars.
        NowCarNum = CarNum;
        Destroy(GameObjectNowCar);
        GameObjectNowCar = Instantiate(SelectCars[CarNum], NewCarPos.position, NewCarPos.rotation);
    }

    //產生下個車子
    public void NewNextCar()
    {
        // With four cars, index 3 is last: 3 < 3 is false, so nothing plays or changes.
        if (NowCarNum < SelectCars.Length - 1)
        {
            ButtonAudioSource[0].Play();        //聲音
            NowCarNum++;
            Destroy(GameObjectNowCar);
            GameObjectNowCar = Instantiate(SelectCars[NowCarNum], NewCarPos.position, NewCarPos.rotation);
        }
    }

    //產生上個車子
    public void NewUpCar()
    {
        if (NowCarNum > 0)
        {
            ButtonAudioSource[0].Play();        //聲音
            NowCarNum--;
            Destroy(GameObjectNowCar);
            GameObjectNowCar = Instantiate(SelectCars[NowCarNum], NewCarPos.position, NewCarPos.rotation);
        }
    }

    //轉車
    public void RotateCar(float Yangle)
    {
        if (GameObjectNowCar != null)
        {
            // A drag across the full screen width is one full turn; for example, on a screen 1024
            // wide a delta of 256 rotates by -90 degrees about Y.
            GameObjectNowCar.transform.Rotate(Vector3.up * -Yangle / Screen.width * 360);
        }
    }


    //回上一個場景
    public void LoadUpScene()
    {
        // The sound plays on every click, even when a load is already pending, which restarts it
        // and pushes the load back.
        ButtonAudioSource[1].Play();
        if (!bl_LoadUpScene && !bl_LoadNextScene)
            bl_LoadUpScene = true;
    }

    //回上一個場景 在聲音停止後
    private void LoadUpScenePlayEnd()
    {
        if (bl_LoadUpScene && !ButtonAudioSource[1].isPlaying)
            Application.LoadLevel(str_UpSceneName);
    }

    //選擇完車子的按鈕
    public void LoadNextScene()
    {
        ButtonAudioSource[1].Play();
        if (!bl_LoadUpScene && !bl_LoadNextScene)
            bl_LoadNextScene = true;
    }

    //選擇完車子的按鈕碰撞按鈕 在聲音停止後
    private void LoadNextScenePlayEnd()
    {
        // The save happens right before leaving, so a car chosen after Start is stored.
        if (bl_LoadNextScene && !ButtonAudioSource[1].isPlaying)       //播放完成後
        {
            SaveSelectCar();
            Application.LoadLevel(str_NextSceneName); //開啟下一個場景
        }
    }

    //UI按鈕控制
    private void UIButtonControl()
    {
        ///選擇車子會關閉的按鈕的情況
        if (NowCarNum.Equals(0))                 //到底時只有關一次該按鈕
        {
            if (bl_ButtonUpCar)
            {
                bl_ButtonUpCar = false;
                ButtonUpCar.color = ButtonNoUseColor;                       //灰色半透明表示警示
            }
        }
        else
        {
            if (!bl_ButtonUpCar)
            {
                bl_ButtonUpCar = true;
                ButtonUpCar.color = ButtonUseColor;                          //還原
            }
        }
        // With a single car, index 0 is both first and last, so both buttons grey out. With an
        // empty list, Length - 1 is -1 and this never matches.
        if (NowCarNum.Equals(SelectCars.Length - 1))        //到達前面一個只有關一次該按鈕
        {
            if (bl_ButtonNextCar)                           //到底時只有關一次該按鈕
            {
                bl_ButtonNextCar = false;
                ButtonNextCar.color = ButtonNoUseColor;
            }
        }
        else
        {
            if (!bl_ButtonNextCar)
            {
                bl_ButtonNextCar = true;
                ButtonNextCar.color = ButtonUseColor;
            }
        }
    }

    //儲存車號
    protected void SaveSelectCar() { PlayerPrefs.SetInt(str_SaveSelectCarName, NowCarNum); }
}
