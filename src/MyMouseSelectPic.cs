/*
 * Lets the user press a picture button inside one of three scroll views and drag a new copy of
 * that picture onto the Canvas, built as a replacement for the standard mouse input module. On the
 * first drag step at the press position, ProcessDrag works out the view and button through
 * SelectPicNum and SwitchButtonNum. It then instantiates SelectPicButton with the matching sprite
 * from Pics and places it at the pointer. bl_CanMoveNewPic is shared with OnlyMouse, which clears
 * it in Update on left-button release. While a drag is over UI in the upper part of the screen,
 * all three ScrollRects are disabled, and they are re-enabled once the button is up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyMouseSelectPic : StandaloneInputModule
{   
    //Canvas
    [SerializeField]
    public GameObject Canvas;
    //圖片按鈕
    [SerializeField]
    public GameObject SelectPicButton;
    [SerializeField]
    protected string str_PicFileSrc = "Texture/UI/Loading3SelectPic/UIPic/";                //讀取圖片資料夾位置
    //ScoreView
    public GameObject ScoreView1;
    public GameObject ScoreView2;
    public GameObject ScoreView3;
    public RectTransform ButtonRectTransform;

    /// <summary>
    /// Cached in Awake from the three ScoreView objects; EnableDrag toggles all of them.
    /// </summary>
    private ScrollRect ScrollRect1;
    private ScrollRect ScrollRect2;
    private ScrollRect ScrollRect3;
    /// <summary>
    /// Row index into Pics (0, 1 or 2), set by SwitchButtonNum from whichever scroll view was
    /// dragged.
    /// </summary>
    private int it_StartNum;            //目前選項開始編號(10個一輪)
    /// <summary>
    /// Column index into the Pics row. It is set from a "ButtonN" name (0 to 9) or directly by
    /// SelectPic, and it keeps its last value when neither runs.
    /// </summary>
    private int it_NowNewPicNum;        //目前產生圖片編號

    private bool bl_CanMoveNewPic;      //產生圖片後 可以是否在UI上移動(移動UI圖片會卡住原先面板 變成無法捲動)
    //新圖片
    private GameObject NowSellectPic;

    /// <summary>
    /// Ratios convert screen pixels into a 1024x768 reference space; at 2048x1536 both are 0.5, so
    /// pointer (1000,600) maps to (500,300). Computed once in Awake, so a later resolution change
    /// is not picked up.
    /// </summary>
    private float ScreenXRate;
    private float ScreenYRate;

    /// <summary>
    /// One sprite array per scroll view, filled in Awake from subfolders named by index; for
    /// example, row 1 comes from str_PicFileSrc + "/1".
    /// </summary>
    private Sprite[][] Pics = new Sprite[3][];  //讀出各選單的圖片
    protected override void Awake()
    {
        // The base module is initialised first, before the screen ratios and sprite arrays that
        // ProcessDrag depends on.
        base.Awake();
        ScreenXRate = 1024f / Screen.width;
        ScreenYRate = 768f / Screen.height;

        for (int i = 0; i < Pics.Length; i++)
            Pics[i] = Resources.LoadAll<Sprite>(str_PicFileSrc + "/" + i);

        // If a ScoreView lacks a ScrollRect, GetComponent returns null and the later EnableDrag
        // calls fail.
        ScrollRect1 = ScoreView1.GetComponent<ScrollRect>();
        ScrollRect2 = ScoreView2.GetComponent<ScrollRect>();
        ScrollRect3 = ScoreView3.GetComponent<ScrollRect>();
    }

    private void Update()
    {
        // Runs every frame so the spawn flag clears on the frame the left button goes up.
        OnlyMouse();
    }

    protected override void ProcessDrag(PointerEventData pointerEvent)      //useMouse(Internal)
    {
        // The base drag handling runs first. A press that hit nothing clickable and has no drag
        // target then collapses all three views.
        base.ProcessDrag(pointerEvent);

        //單想隨便點會縮起 ScoreView
        if (pointerEvent.pointerPress == null && pointerEvent.eligibleForClick && pointerEvent.pointerDrag == null)
            CloseSelectScoreView();

        //有取得到拖曳及取得影像
        if (pointerEvent.pointerPress != null)
        {
            //點餅後的第一次移動(只用於產生新圖準備拖曳)
            if (!bl_CanMoveNewPic && pointerEvent.pointerDrag != null && pointerEvent.pressPosition == pointerEvent.position)
            {
                // The first step at the press position makes the copy and sets bl_CanMoveNewPic,
                // which holds until release, so only one copy is spawned per press.
                bl_CanMoveNewPic = true;
                // Picks the row from the drag target's name and the column from the pressed
                // button's name. For example, ScoreView2 with "Button4" gives Pics[1][4]. If no
                // view name matches, the previous indices are reused.
                SelectPicNum(pointerEvent.pointerDrag, pointerEvent.pointerPress);                              //判斷拖曳ScoreView及圖片的編號                                                                      
                NowSellectPic = Instantiate(SelectPicButton);                                                   //Instantiate新圖                                                                    
                NowSellectPic.GetComponent<Image>().sprite = Pics[it_StartNum][it_NowNewPicNum];                //更換產生的圖片
                NowSellectPic.GetComponent<RectTransform>().SetParent(Canvas.transform);                        //新產生圖標設置成Canvas兒子
                // Dividing by ScreenYRate scales by Screen.height / 768, so at a height of 1536 a
                // 100x100 prefab becomes 200x200.
                NowSellectPic.GetComponent<RectTransform>().sizeDelta = NowSellectPic.GetComponent<RectTransform>().sizeDelta / ScreenYRate;       //比例調整
                //新產生圖標定位
                NowSellectPic.GetComponent<RectTransform>().anchoredPosition = new Vector2(pointerEvent.position.x * ScreenXRate, pointerEvent.position.y * ScreenYRate);      //新產生圖標定位
            }
            // Pressed objects without the "FixedButton" tag are lifted out of their scroll view
            // and follow the pointer; tagged ones stay where they are.
            if (!pointerEvent.pointerPress.tag.Equals("FixedButton"))
            {
                pointerEvent.pointerPress.transform.SetParent(Canvas.transform);    //按鈕變動父子關係(因為ScoreView是ScrollRect會讓子物件不穩)
                pointerEvent.pointerPress.GetComponent<RectTransform>().anchoredPosition = new Vector2(pointerEvent.position.x * ScreenXRate, pointerEvent.position.y * ScreenYRate);      //新產生按鈕定位      
            }
        }
        else
        {
            // With no pressed object, the copy spawned by this press keeps following the pointer.
            if (bl_CanMoveNewPic && pointerEvent.pointerDrag != null && NowSellectPic != null)
            {
                // The Canvas parent is applied again before each position update, so the anchored
                // position is measured relative to the Canvas.
                NowSellectPic.GetComponent<RectTransform>().SetParent(Canvas.transform);            //在Screen上有移動時啟用     //新產生圖標設置成Canvas兒子         
                NowSellectPic.GetComponent<RectTransform>().anchoredPosition = new Vector2(pointerEvent.position.x * ScreenXRate, pointerEvent.position.y * ScreenYRate);          //新產生圖標定位
            }
        }


        //判斷是否有碰到UI及超出UI範圍
        if (pointerEvent.pointerDrag != null && IsPointerOverGameObject(-1))
        {
            // Screen y grows upward, so this covers only the upper 66% of the screen; for example,
            // on a 768-high screen y must exceed 261.12.
            if (pointerEvent.position.y > Screen.height * 0.34f)
            {
                //防止Scoreview4(Drag)壞掉
                EnableDrag(false);
            }
        }


        // Scrolling is turned back on once the left button is up, so the lock holds until release.
        if (!Input.GetMouseButton(0))
        {
            //還原原先定位 有動到Drag(關掉後要重開啟)
            EnableDrag(true);
        }
    }

    //選擇目前需換圖的編號
    public void SelectPic(int PicNum)
    {
        // Overrides the column for the next spawn unless SwitchButtonNum later sets it from a
        // matching button name.
        it_NowNewPicNum = PicNum;
    }


    private void OnlyMouse()
    {
        //產生後 於螢幕上移動結束 不能拖移動圖片
        if (Input.GetMouseButtonUp(0))
            bl_CanMoveNewPic = false;
    }


    //選擇ScrollView1(Scrollreact1)
    public void SelectScoreView1()
    {
        // The other two views are hidden before the chosen one is shown, so only one view is left
        // active.
        ScoreView2.SetActive(false);
        ScoreView3.SetActive(false);
        ScoreView1.SetActive(true);
    }

    //選擇ScrollView2(Scrollreact2)
    public void SelectScoreView2()
    {
        ScoreView1.SetActive(false);
        ScoreView3.SetActive(false);
        ScoreView2.SetActive(true);
    }

    //選擇ScrollView3 )Scrollreact3)
    public void SelectScoreView3()
    {
        ScoreView1.SetActive(false);
        ScoreView2.SetActive(false);
        ScoreView3.SetActive(true);

    }

    //關掉ScrollView
    public void CloseSelectScoreView()
    {
        // Used when a click lands on nothing clickable, as well as being available to UI events.
        ScoreView1.SetActive(false);
        ScoreView2.SetActive(false);
        ScoreView3.SetActive(false);
    }

    //關掉並切斷Drag功能(可以使拉動的圖片不會破壞原先的Scoreview的成員)
    public void MoveNewPicNoDrag()
    {
        // Scrolling stays off only while a spawned copy may still be moved.
        if (bl_CanMoveNewPic)
            EnableDrag(false);
        else
            EnableDrag(true);


    }

    //關掉可以Enable(if have on EventSystem sendSystem)
    private void EnableDrag(bool drag)
    {
        // All three are switched together, whichever view is currently active.
        ScrollRect1.enabled = drag;
        ScrollRect2.enabled = drag;
        ScrollRect3.enabled = drag;
    }

    //選擇編號
    private void SelectPicNum(GameObject DragView, GameObject ButtonPress)
    {
        // Views are matched by object name; if two views share a name, the first match in this
        // order wins.
        if (DragView.name.Equals(ScoreView1.name))      //拉的Scrollview是誰
            SwitchButtonNum(ButtonPress.name, 0);
        else if (DragView.name.Equals(ScoreView2.name))
            SwitchButtonNum(ButtonPress.name, 1);
        else if (DragView.name.Equals(ScoreView3.name))
            SwitchButtonNum(ButtonPress.name, 2);
        
    }

    //轉換編號陣列
    private void SwitchButtonNum(string ButtonName, int StartNum) 
    {
        // The guard keeps the row below Pics.Length (3). An unknown button name still updates the
        // row but leaves the column unchanged; for example, "Button7" with row 2 selects
        // Pics[2][7].
        if(StartNum < Pics.Length)
        {
            it_StartNum = StartNum;
            switch (ButtonName)     //選擇的按鈕名稱
            {
                case "Button0": it_NowNewPicNum = 0; break;
                case "Button1": it_NowNewPicNum = 1; break;
                case "Button2": it_NowNewPicNum = 2; break;
                case "Button3": it_NowNewPicNum = 3; break;
                case "Button4": it_NowNewPicNum = 4; break;
                case "Button5": it_NowNewPicNum = 5; break;
                case "Button6": it_NowNewPicNum = 6; break;
                case "Button7": it_NowNewPicNum = 7; break;
                case "Button8": it_NowNewPicNum = 8; break;
                case "Button9": it_NowNewPicNum = 9; break;
                default: break;
            }
        }
    }

}
