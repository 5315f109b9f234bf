/*
 * Runs one level's tool-collecting round. On wake it loads the sprite sets for this scene, deals a
 * shuffled tool index into each target slot and picks a random reward picture. Start runs three
 * staggered coroutines that show the intro cards and fly them into the slots, where hint sprites
 * then appear. Other code reports a found tool through NewGetTool, and Update times a
 * grow-then-shrink animation that ends in PlayEnd marking that slot done. When every slot is done
 * the level shows the game-over panel or, in tutorial mode, loads the next scene; button scene
 * loads wait until the click sound stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class MainPlay : MonoBehaviour
{
    #region Face调用
    public GameObject UIGetTools;
    public GameObject UIGetToolsBG;
    public GameObject[] UITarget;
    public GameObject UIGo;
    public GameObject[] UIGoTarget;
    public RectTransform UIGetToolsTarget;
    /// <summary>
    /// Number of tool indices the shuffle draws from, starting at it_StartToolsNum; it must be at
    /// least UITarget.Length or the shuffle never finishes.
    /// </summary>
    public int it_AllToolsNum = 1;
    /// <summary>
    /// Appended to every sprite folder path in Awake, so 2 loads ".../CartoonBig2", ".../ToFind2"
    /// and so on.
    /// </summary>
    public int it_SceneNum = 0;
    public int it_StartToolsNum = 0;
    public UIMove ToUIMove;
    public UIMove ToUIMoveBG;
    #endregion


    #region 关卡结束参数
    public GameObject ImageOK;
    public GameObject PlaneGameOver;
    /// <summary>
    /// Set only when no PlaneGameOver is assigned; it switches the level-end path in PlayEnd.
    /// </summary>
    private bool bl_Teach;
    private int it_TeachGround;
    public Image ToolImageOK;
    private Sprite ToolGetOK;
    private int it_RandomStart;
    private int it_RandomSelect;

    #endregion

    #region 显示动画参数
    private RectTransform[] UISmallTarget;
    private Image UIGetToolsUIImage;
    private Image[] UITargetUIImage;
    private UIRotate[] UITargetUIRotate;
    private float ft_Time;
    #endregion


    #region 部件卡通贴图
    //获得部件卡通贴图
    private Sprite[] BigCartoon;
    //被放到地区的卡通贴图
    private Sprite[] SmallCartoon;
    //地下提示贴图
    private Sprite[] ToFind;
    //获得背景字
    private Sprite[] ToGO;
    #endregion

    #region 逻辑变量
    private bool bl_GameOK = false;
    //当前关卡已拾取该部件
    private bool[] bl_Played;
    //动画是否正在播放
    private bool bl_Playing = false;
    //动画是否完成由小至大部分
    private bool bl_PlayingBegin = false;
    //动画是否完成部件缩至地点阶段
    private bool bl_PlayingToSmall = false;
    //正在播放动画部件编号
    private int it_NowTargetNum = 0;
    //部件最后显示顺序
    private int[] it_RanToolsNum;
    #endregion

    #region 鸡肋的帮助
    private bool bl_CarHelping = false;
    private float ft_TimeHelpingCar;
    #endregion

    #region 音频参数准备
    private AudioSource ButtonSource;
    private bool bl_LoadUpScene;
    private bool bl_LoadSelectPic;

    private AudioSource GetToolSource;//找到工具声音
    public AudioClip GetToolClip;

    private AudioSource GameOverSource;//1-5关卡结束
    public AudioClip GameOverClip;

    private AudioSource GameStartSource;//关卡开始声音
    public AudioClip GameStartClip;


    #endregion

    /// <summary>
    /// Both limits are checked against one timer that counts from the pickup, so the grow phase
    /// lasts 1.5 s and the shrink phase about 2.5 s more; StartMove also uses the 1.5 s as its
    /// opening delay.
    /// </summary>
    private const float ft_TimeToSmall = 1.5f;//获得整体部件后动画缩小时间
    private const float ft_TimeToEnd = 4f;//获得部件完整流程持续时间

    private const string str_BigCartoonSrc = "Texture/UI/MainPlay/CartoonBig";
    private const string str_SmallCartoonSrc = "Texture/UI/MainPlay/CartoonSmall";
    private const string str_ToFindSrc = "Texture/UI/MainPlay/ToFind";
    private const string str_ToGO = "Texture/UI/MainPlay/ToGO";

    private const string str_UpSceneName = "Load4SelectGround";//载入选择地图
    private const string str_GameOK = "Load3SelectPic";//过一关音效结束载入选择图片界面
    private const string str_TeachSelectGround = "TeachSelectGround";
    private const string str_LoadName = "Loading";
    private const string str_LoadSceneName = "LoadSceneName";


    private const int it_ToolUIPicStart = 0;//UI收工具卡牌开始代码
    /// <summary>
    /// Random.Range with ints excludes its upper bound, so the reward folder is 0 to 2 and the
    /// picture 0 to 14.
    /// </summary>
    private const int it_ToolStartMax = 3;//UI收工具卡牌总数
    private const int it_ToolSelectMax = 15;//UI收工具卡牌种数

    private const string str_PicFileSrc = "Texture/UI/Loading3SelectPic/UIPic";
    void Awake()
    {
        BigCartoon = Resources.LoadAll<Sprite>(str_BigCartoonSrc + it_SceneNum);
        SmallCartoon = Resources.LoadAll<Sprite>(str_SmallCartoonSrc + it_SceneNum);
        ToFind = Resources.LoadAll<Sprite>(str_ToFindSrc + it_SceneNum);
        ToGO = Resources.LoadAll<Sprite>(str_ToGO + it_SceneNum);

        //读取信息UI资源并设置
        it_RandomStart = Random.Range(it_ToolUIPicStart, it_ToolStartMax);
        it_RandomSelect = Random.Range(0, it_ToolSelectMax);
        // The picture index is padded to three digits, so folder 1 with picture 7 loads
        // ".../UIPic/1/007".
        ToolGetOK = Resources.Load<Sprite>(str_PicFileSrc + "/" + it_RandomStart + "/" + it_RandomSelect.ToString("000"));
        ToolImageOK.sprite = ToolGetOK;


        ImageOK.SetActive(false);


        //确认该场景是否有第1~5关
        //有
        if (PlaneGameOver != null)
        {
            PlaneGameOver.SetActive(false);
        }
        //无
        else
        {
            //设定为教程模式
            bl_Teach = true;
            //设定将要跳转至教程部分
            it_TeachGround = PlayerPrefs.GetInt(str_TeachSelectGround, 0);
        }
        //设置大太阳部件顺序
        it_RanToolsNum = new int[UITarget.Length];
        // Gives each target slot a different tool index from [start, start + all); with start 0,
        // all 5 and three slots the result could be {3, 0, 4}.
        RandomNoRepeat(ref it_RanToolsNum, it_StartToolsNum, it_StartToolsNum + it_AllToolsNum);
        //设置小太阳部件特点及动画
        UIGetToolsUIImage = UIGetTools.GetComponent<Image>();
        UITargetUIImage = new Image[UITarget.Length];
        UITargetUIRotate = new UIRotate[UITarget.Length];
        // The Image and UIRotate of each slot are cached once here so that PlayEnd does not look
        // them up again.
        for (int i = 0; i < UITargetUIImage.Length; i++)
        {
            UITargetUIImage[i] = UITarget[i].GetComponent<Image>();
            UITargetUIRotate[i] = UITarget[i].GetComponent<UIRotate>();
        }
        for (int i = 0; i < UIGoTarget.Length; i++)
        {
            if (UIGoTarget != null)
            {
                // UIGoTarget is indexed in step with it_RanToolsNum, and ToGO by tool index, so
                // each tool index in the range needs a ToGO sprite.
                UIGoTarget[i].GetComponent<Image>().sprite = ToGO[it_RanToolsNum[i]];
            }
        }
        //随机设置部件
        //设置图片
        UIGetToolsUIImage.sprite = BigCartoon[it_RanToolsNum[it_NowTargetNum]];

        //设置部件
        UISmallTarget = new RectTransform[UITarget.Length];
        for (int i = 0; i < UISmallTarget.Length; i++)
        {
            UISmallTarget[i] = UITarget[i].GetComponent<RectTransform>();
        }

        //已完成结果加载为失败
        bl_Played = new bool[UITarget.Length];

        //加载音频播放源
        ButtonSource = gameObject.GetComponent<AudioSource>();

        // Each clip gets its own added source, apart from the required ButtonSource, so that an
        // event sound does not cut off the click whose end gates the scene loads.
        GetToolSource = gameObject.AddComponent<AudioSource>();
        GetToolSource.playOnAwake = false;
        GetToolSource.clip = GetToolClip;


        GameOverSource = gameObject.AddComponent<AudioSource>();
        GameOverSource.playOnAwake = false;
        GameOverSource.clip = GameOverClip;


        GameStartSource = gameObject.AddComponent<AudioSource>();
        GameStartSource.playOnAwake = false;
        GameStartSource.clip = GameStartClip;


    }
    // Use this for initialization
    void Start()
    {
        // When ToUIMove is unassigned, both movers are fetched from the two objects, including
        // ToUIMoveBG.
        if (ToUIMove == null)
        {
            ToUIMove = UIGetTools.GetComponent<UIMove>();
            ToUIMoveBG = UIGetToolsBG.GetComponent<UIMove>();
        }
        // The three coroutines run side by side; StartMove first waits 1.5 s, which lets StartSee
        // show the cards before they fly to their slots.
        StartCoroutine(StartSee());
        StartCoroutine(StartGo());
        StartCoroutine(StartMove());
    }

    IEnumerator StartSee()
    {
        yield return new WaitForEndOfFrame();

        // Cards are handled from last to first, and the second loop spaces them 0.3 s apart.
        for (int i = UIGoTarget.Length - 1; i >= 0; i--)
        {
            UIGoTarget[i].SetActive(true);
        }

        GameStartSource.Play();

        yield return new WaitForSeconds(0.3f);

        for (int i = UIGoTarget.Length - 1; i >= 0; i--)
        {
            //动画
            UIGoTarget[i].GetComponent<UIMoveImage>().Move(false, false);
            //声音

            UIGoTarget[i].GetComponent<UIMoveImage>().PlayMoveMusic();

            yield return new WaitForSeconds(0.3f);
        }
    }

    //随机数重置函数
    //待重新赋值对象
    //起始数
    //所需数数量
    static void RandomNoRepeat(ref int[] RanTools, int StartNum, int AllNum)
    {
        // Draws values by rejection: a draw that matches an earlier slot is thrown away and only a
        // new value advances i, so the loop ends only if the range holds at least as many values
        // as the array has slots.
        int i = 0;
        while (i < RanTools.Length)
        {
            int it_RanNum = Random.Range(StartNum, AllNum);
            bool bl_HasMore = false;
            for (int j = 0; j < i; j++)
            {
                if (RanTools[j].Equals(it_RanNum))
                {
                    bl_HasMore = true;
                }
                else
                {
                }
            }

            if (!bl_HasMore)
            {
                RanTools[i] = it_RanNum;
                i++;
            }
        }
    }


    IEnumerator StartGo()
    {
        // Shows UIGo about 0.1 s after the first frame ends, unless none is assigned.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.1f);

        if (UIGo != null)
        {
            UIGo.SetActive(true);
        }
    }

    IEnumerator StartMove()
    {
        yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(ft_TimeToSmall);
        // Each card flies to the RectTransform of the slot with the same index, 0.3 s after the
        // one before.
        for (int i = UIGoTarget.Length - 1; i >= 0; i--)
        {
            UIGoTarget[i].GetComponent<UIMoveImage>().Move(false, true, UISmallTarget[i]);

            yield return new WaitForSeconds(0.3f);
        }
        if (UIGo != null)
        {
            Destroy(UIGo);
        }
        // Once the cards have flown, each is destroyed and its slot shows the ToFind hint for its
        // tool, with a one-shot scale effect.
        for (int i = UIGoTarget.Length - 1; i >= 0; i--)
        {
            Destroy(UIGoTarget[i]);
            UITargetUIImage[i].sprite = ToFind[it_RanToolsNum[i]];
            UITargetUIImage[i].GetComponent<UIScaleNoLoop>().StartScale();
            yield return new WaitForSeconds(0.3f);
        }
    }

    void Update()
    {
        CarHelpTime();
        // The animation is a small state machine: bl_PlayingBegin covers the grow phase,
        // bl_PlayingToSmall covers the shrink phase, and PlayEnd clears bl_Playing.
        if (bl_Playing)
        {
            if (bl_PlayingBegin)
            {
                ft_Time += Time.deltaTime;
                // ft_Time is not reset between phases, so the shrink phase ends at 4 s from the
                // pickup, not 4 s after it starts.
                if (ft_Time > ft_TimeToSmall)
                {
                    PlayToSmall(it_NowTargetNum);
                    bl_PlayingToSmall = true;
                    bl_PlayingBegin = false;
                }
            }

            if (bl_PlayingToSmall)
            {
                ft_Time += Time.deltaTime;
                if (ft_Time > ft_TimeToEnd)
                {
                    PlayEnd(it_NowTargetNum);
                    bl_PlayingToSmall = false;
                }
            }
        }
        // The scene-load checks run every frame, whether or not an animation is playing.
        LoadUpScenePlayEnd();
        LoadSelectPicPlayEnd();
    }

    public void NewGetTool(int ToolNum)
    {

        // A pickup that arrives during an animation is dropped, not queued, and a tool index that
        // is in no unfinished slot does nothing.
        if (!bl_Playing)
        {
            for (int i = 0; i < UITarget.Length; i++)
            {

                // Matches the first slot that holds this tool index and is not yet done; break
                // stops the same pickup from starting a second slot.
                if (ToolNum.Equals(it_RanToolsNum[i]) && !bl_Played[i])
                {
                    //开始动画
                    UIGetToolsUIImage.sprite = BigCartoon[it_RanToolsNum[i]];
                    // Grows the big cartoon and its background toward UIGetToolsTarget.
                    ToUIMove.Move(false, false, UIGetToolsTarget);
                    ToUIMoveBG.Move(false, false, UIGetToolsTarget);
                    it_NowTargetNum = i;
                    bl_PlayingBegin = true;
                    bl_Playing = true;
                    //播放声音
                    GetToolSource.Play();
                    break;
                }
            }
        }
    }

    private void PlayToSmall(int NowTargetNum)
    {
        // Shrinks both images toward the slot of the tool now playing.
        ToUIMove.Move(true, true, UISmallTarget[NowTargetNum]);
        ToUIMoveBG.Move(true, true, UISmallTarget[NowTargetNum]);


    }

    private void PlayEnd(int NowTargetNum)
    {
        // Puts both movers back at their start so the next pickup begins from there; the slot then
        // swaps to its small cartoon and turns 30 degrees.
        ToUIMove.RestUIFrom();
        ToUIMoveBG.RestUIFrom();

        UITargetUIImage[NowTargetNum].sprite = SmallCartoon[it_RanToolsNum[NowTargetNum]];
        UITargetUIRotate[NowTargetNum].SetRotateZ(true, 30f);
        //标记已完成
        bl_Played[NowTargetNum] = true;
        //播放结束
        bl_Playing = false;
        //动画计时清空
        ft_Time = 0;

        // The slot is marked done before this check, so the last pickup ends the level.
        if (GameOK())
        {
            if (!bl_Teach)
            {
                PlaneGameOver.SetActive(true);
                ImageOK.SetActive(true);
                GameOverSource.Play();

                // The folder is a single digit, so the key is unique for each reward: folder 0
                // with picture 12 gives "Tools012".
                PlayerPrefs.SetInt("Tools" + it_RandomStart + it_RandomSelect, 1);
            }
            else
            {
                PlayerPrefs.SetInt("TeachOver", 1);
                // With it_TeachGround 2 this stores "MainPlay2", then opens the loading scene.
                PlayerPrefs.SetString(str_LoadSceneName, "MainPlay" + it_TeachGround);
                Application.LoadLevel(str_LoadName);
            }
        }
    }

    public void LoadUpScene()
    {
        // Only plays the click and raises a flag; Update loads the scene once the click has
        // stopped.
        ButtonSource.Play();
        bl_LoadUpScene = true;
    }
    public void LoadSelectPic()
    {
        ButtonSource.Play();
        bl_LoadSelectPic = true;
    }
    private void LoadUpScenePlayEnd()
    {
        if (bl_LoadUpScene)
        {
            // isPlaying turns false when the clip ends, so the load happens in the first frame
            // after the click has finished.
            if (!ButtonSource.isPlaying)
            {
                Application.LoadLevel(str_UpSceneName);
            }
        }
    }
    private void LoadSelectPicPlayEnd()
    {
        if (bl_LoadSelectPic)
        {
            if (!ButtonSource.isPlaying)
            {
                Application.LoadLevel(str_GameOK);
            }
        }
    }
    public void HelpCar()
    {
        ButtonSource.Play();
        // Throws if no object tagged Player exists or it has no CarHelpUp.
        GameObject.FindGameObjectWithTag("Player").GetComponent<CarHelpUp>().CarHelp();
    }
    private void CarHelpTime()
    {
        // While bl_CarHelping is set, camera following is turned back on after 0.8 s and the timer
        // and flag are cleared.
        if (bl_CarHelping)
        {
            ft_TimeHelpingCar += Time.deltaTime;
            if (ft_TimeHelpingCar > 0.8f)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraNoRotateFollow>().enabled = true;
                ft_TimeHelpingCar = 0;
                bl_CarHelping = false;
            }
        }
        else
        {
        }
    }

    private bool GameOK()
    {
        // True only when all slots are done; with no targets it returns true at once.
        for (int i = 0; i < UITarget.Length; i++)
        {
            if (!bl_Played[i])
            {
                return false;
            }
        }
        return true;
    }
}
