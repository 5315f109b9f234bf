using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.UI;
/// <summary>
/// Shows saved pictures MyPic0..MyPic(n-1) from persistentDataPath, newest first; deleting one
/// rewrites the remaining files from index 0 so the numbering stays contiguous.
/// </summary>
public class MyImage : MonoBehaviour
{
    #region ==========成员==========

    #region ==========常量==========

    /// <summary>
    /// 遊戲主場景名稱
    /// </summary>
    private const string str_HomeSceneName = "Load1StartButton";

    /// <summary>
    /// 讀取畫面前等待的時間
    /// </summary>
    private const float ft_TimeWaiteToGUI = 0.5f;

    /// <summary>
    /// 安卓返回主場景Code
    /// </summary>
    private const string str_AndroidExit = "unityCallAndroidExit";

    /// <summary>
    /// yes常量
    /// </summary>
    private const string str_Yes = "true";

    /// <summary>
    /// No常量
    /// </summary>
    private const string str_No = "false";

    #endregion
    //===========================================================0

    #region ==========公開出來的欄位==========

    public GUIStyle button_NextPage; //下一頁的按鈕

    public GUIStyle button_UpPage; //上一頁的按鈕

    public GUIStyle button_Delete; //刪除的按鈕

    public GUIStyle button_GoHome; //回首頁的按鈕
    #endregion
    //===========================================================1

    #region ==========私用欄位==========

    private AudioSource AudioButton; //按鈕音效

    private bool bl_GoHome = false; //是否回到轉場景

    private WWW[] www_ImageWWW; //存取圖片的來源

    private Texture2D[] ImageTexture;//儲存要用的圖片

    private Sprite ImageSprite;//讀取後呈現的圖片

    public GameObject BGPanelGameObject;//設定圖片的Panel
    public Image BGPanel;

    private int it_ImageNum;//圖片數量

    private int it_ImageNumNoDel;//刪掉圖像後剩餘的圖片數量

    private string[] str_FileUrl;//儲存圖片位置

    private int it_NowPage;//目前所在的圖片

    private byte[][] byte_MoveImage;//移動圖像時讀取的陣列

    private bool[] bl_Deleted;//陣列儲存被刪除的圖片

    private int it_DelImageNum;//被刪掉的圖片

    private bool bl_AndroidExit = false; //讀取遊戲場景等待安卓返回的bool
    #endregion
    //===========================================================2

    #endregion
    //===========================================================3

    #region ==========方法==========

    #region ==========Unity底層用Method==========

    /// <summary>
    /// 唤醒的時候將要使用到的腳本抓進來
    /// </summary>
    void Awake()
    {
        AudioButton = gameObject.GetComponent<AudioSource>();
    }

    //=================================================

    /// <summary>
    /// 最初呼叫的方法
    /// </summary>
    /// <returns></returns>
    IEnumerator Start()
    {
        // With ImageNum 3 the page starts at index 2, the last saved picture, and NextPage walks
        // down toward index 0.
        it_ImageNum = PlayerPrefs.GetInt("ImageNum", 0);//讀取圖片數量
        // This count is decremented on every delete and written back, while it_ImageNum keeps the
        // loaded count so array indexes stay valid.
        it_ImageNumNoDel = it_ImageNum;//確定扣分時的圖片數量
        it_NowPage = it_ImageNum - 1;//確認目前读到最後一張圖

        if (it_ImageNum > 0)//判斷數量有沒有大於0
        {
            www_ImageWWW = new WWW[it_ImageNum];//儲存圖片來源的陣列
            ImageTexture = new Texture2D[it_ImageNum];//儲存圖片的陣列
            str_FileUrl = new string[it_ImageNum];//儲存位置的陣列
            byte_MoveImage = new byte[it_ImageNum][];//移動圖像的陣列
            bl_Deleted = new bool[it_ImageNum];//確認刪掉的圖片的陣列


            for (int it_NowNum = 0; it_NowNum < it_ImageNum; it_NowNum++)//判斷數量有沒有大於0
            {
                str_FileUrl[it_NowNum] = "file://" + Application.persistentDataPath + "/MyPic" + it_NowNum + ".png";//依序設定載入圖片的位置
                www_ImageWWW[it_NowNum] = new WWW(str_FileUrl[it_NowNum]);//依序載入圖片
                // Files load one at a time, so ChangeImage only runs after every picture has
                // loaded or failed.
                yield return www_ImageWWW[it_NowNum];

                if (!string.IsNullOrEmpty(www_ImageWWW[it_NowNum].error))//判斷有沒有抓到圖片
                {
                    // A missing or unreadable file gets the bundled default texture, so the page
                    // still shows something.
                    ImageTexture[it_NowNum] = Resources.Load<Texture2D>("textures/projectshow");//載入一個預設的貼圖
                }
                else
                {
                    ImageTexture[it_NowNum] = www_ImageWWW[it_NowNum].texture;//照常儲存
                }

                // Bytes are cached at load time because ImageMove later rewrites files from this
                // cache after the originals are deleted or overwritten. A missing file caches none.
                if (File.Exists(Application.persistentDataPath + "/MyPic" + it_NowNum + ".png"))
                {
                    byte_MoveImage[it_NowNum] = File.ReadAllBytes(Application.persistentDataPath + "/MyPic" + it_NowNum + ".png");//照常儲存移動圖像所需的bytes
                }
                bl_Deleted[it_NowNum] = false;//設定判斷刪除的布林值為false
            }
        }
        else
        {
            // With no saved pictures, one-slot arrays are still built so ChangeImage can index
            // slot 0; it_NowPage is -1 here, so the panel is hidden.
            www_ImageWWW = new WWW[1]; //讀取來源的陣列
            ImageTexture = new Texture2D[1]; //讀取圖片的陣列
            str_FileUrl = new string[1];//讀取位置的陣列
            byte_MoveImage = new byte[1][];//移動圖像的陣列

            str_FileUrl[0] = "file://" + Application.persistentDataPath + "/MyPic0.png";//確認圖片的位置
            www_ImageWWW[0] = new WWW(str_FileUrl[0]);//讀取圖片
            yield return www_ImageWWW[0];

            if (!string.IsNullOrEmpty(www_ImageWWW[0].error))//沒有圖片時所讀取的陣列
            {
                ImageTexture[0] = Resources.Load<Texture2D>("textures/projectshow"); //設定一個預設的陣列
            }

            else
            {
                ImageTexture[0] = www_ImageWWW[0].texture;
            }

            if (File.Exists(Application.persistentDataPath + "/MyPic0.png"))
            {
                byte_MoveImage[0] = File.ReadAllBytes(Application.persistentDataPath + "/MyPic0.png");//防止刪掉目前載入圖片就取不到之前存取的資料，這邊提前讀取
            }
        }
        
        // Runs once after loading so the first shown page matches it_NowPage.
        ChangeImage();//載入圖片
    }

    //=================================================

    void Update()
    {
        // Polled every frame so the scene changes only once the click sound has finished.
        GoHomePlayEnd();//回到首葉場景的聲音板
    }

    #endregion
    //=================================================

    #region ==========公開的Method==========

    #region ==========按鈕事件==========

    /// <summary>
    /// 按下回首頁的播放聲音並轉換場景
    /// </summary>
    public void GoHome()
    {
        AudioButton.Play();//播放聲音
        // Only the flag is latched; the sound still replays on each press.
        if (!bl_GoHome)//確保按鈕不連續發出
        {
            bl_GoHome = true;//回到首葉場景的聲音板
        }
    }

    //=================================================

    /// <summary>
    /// 直接刪除
    /// </summary>
    public void ImageDelAndMove()
    {
        AudioButton.Play();
        ImageDelete();
    }

    //=================================================

    /// <summary>
    /// 按下上下頁的按鈕
    /// </summary>
    public void NextPage()
    {
        AudioButton.Play();//播放聲音
        // Page 0 is the lower bound; pressing here at 0 does nothing.
        if (it_NowPage >= 1)//防止按到新增圖片按鈕
        {
            it_NowPage -= 1;
            ChangeImage();
        }
    }

    //=================================================

    /// <summary>
    /// 按下上下頁的按鈕
    /// </summary>
    public void UpPage()
    {
        AudioButton.Play();//播放聲音
        // Upper bound is the loaded count, not the post-delete count, so deleted slots can still
        // be paged to and show as hidden.
        if (it_NowPage < it_ImageNum - 1)//防止按到新增圖片按鈕
        {
            it_NowPage += 1;
            ChangeImage();
        }
    }

    //=================================================

    /// <summary>
    /// 分享圖片的按鈕
    /// </summary>
    public void ShareMyImage()
    {
        AudioButton.Play();
    }
    #endregion
    //==================================================

    #endregion
    //==================================================

    #region ==========移動圖片的Method==========

    /// <summary>
    /// 移動圖片的方法
    /// </summary>
    void ImageMove()
    {
        //移動要執行的byte檔案以達到移動圖片
        int it_number = 0;
        //移動圖片的方法以寫入的方式進行
        for (int it_i = 0; it_i < it_ImageNum; it_i++)
        {
            // Pictures already deleted earlier are skipped so they are not written back.
            if (!bl_Deleted[it_i])
            {
                // A picture whose file was missing at load stays missing at its new index.
                if (byte_MoveImage[it_i] != null)
                {
                    File.WriteAllBytes(Application.persistentDataPath + "/MyPic" + it_number + ".png", byte_MoveImage[it_i]);
                }
                else
                {
                    File.Delete(Application.persistentDataPath + "/MyPic" + it_number + ".png");
                }
                it_number++;
            }
        }
    }
    #endregion
    //===========================================================4

    #region ==========刪除與移動圖片的方法==========

    /// <summary>
    /// 刪除圖片和移動陣列資料
    /// </summary>
    void ImageDelete()
    {
        // A page already marked deleted is ignored, so repeated presses cannot decrement the count
        // twice.
        if (!bl_Deleted[it_NowPage])//確保按鈕不連續發作
        {
            bl_Deleted[it_NowPage] = true;//刪掉的位置變成true
            it_DelImageNum = it_NowPage;//刪掉目前的頁數
            // The file is removed before the shift; the shift then rewrites every surviving picture
            // from index 0, so earlier deletes in this visit are taken into account.
            File.Delete(Application.persistentDataPath + "/MyPic" + it_DelImageNum + ".png");//刪掉圖片
            it_ImageNumNoDel -= 1;//扣掉一個圖片數量
            // Saved count is updated immediately so the next launch loads only the remaining
            // files.
            PlayerPrefs.SetInt("ImageNum", it_ImageNumNoDel);//更改圖片的數量
            ImageMove();//移動圖片
            it_DelImageNum = 0;//刪掉的位置要歸0
            // Unloads and clears the texture shown on this page; ChangeImage then finds it null and
            // hides the panel.
            DeleteArr(it_NowPage, ImageTexture);//刪掉載入的圖片
            Debug.Log("it_NowPage = " + it_NowPage);
            ChangeImage();
        }
    }
    #endregion
    //=================================================

    #region ==========其他方法==========

    #region ==========回首頁的聲音板==========

    /// <summary>
    /// 回首頁時確認聲音播完
    /// </summary>
    void GoHomePlayEnd()
    {
        if (bl_GoHome)
        {
            // Scene loads only when the sound stops, so the click is heard in full.
            if (!AudioButton.isPlaying)
            {
                Application.LoadLevel(str_HomeSceneName);
            }
        }
    }
    #endregion

    #region ==========更換圖片的方法==========

    /// <summary>
    /// 更換圖片
    /// </summary>
    void ChangeImage()
    {
        // Negative page means nothing was saved.
        if (it_NowPage < 0)//確保有沒有圖片時
        {
            BGPanelGameObject.SetActive(false);
        }
        else if (ImageTexture[it_NowPage] != null)//確保有圖片
        {
            BGPanelGameObject.SetActive(true);
            // Pivot is the centre and 100 pixels per unit; a new sprite is created on every page
            // change.
            BGPanel.sprite=Sprite.Create(ImageTexture[it_NowPage], new Rect(0, 0, ImageTexture[it_NowPage].width, ImageTexture[it_NowPage].height), new Vector2(.5f, .5f), 100);
        }
        else//因為資料歸0載入不到圖片 GameObject消失
        {
            BGPanelGameObject.SetActive(false);
        }
    }
    #endregion

    #region ==========刪除陣列的方法==========

    /// <summary>
    /// 刪掉圖片所在的Texture2D陣列
    /// </summary>
    /// <param name="num"></param> <--- 刪掉的位置
    /// <param name="arr"></param> <--- 陣列
    static void DeleteArr(int num, Texture2D[] arr)
    {
        // The slot is emptied so the deleted picture is not shown again; the array length is
        // unchanged.
        Resources.UnloadAsset(arr[num]);
        arr[num] = null;

        Debug.Log("new2 tex2d = " + arr.Length);
    }

    //=================================================

    /// <summary>
    /// 刪掉移動圖片時所用到的byte陣列的陣列
    /// </summary>
    /// <param name="num"></param> <--- 刪掉的位置
    /// <param name="arr"></param> <--- 陣列
    static byte[][] DeleteArr(int num, byte[][] arr)
    {
        ArrayList array = new ArrayList();//ArrayList 是（不同於數組）不具有類型的

        for (int i = 0; i < arr.Length; i++)
        {
            array.Add(arr[i]);
        }

        Debug.Log("byte[] list1 = " + array.Count);
        // ArrayList.Remove matches by value, not by position, so the int is compared against the
        // stored byte arrays.
        array.Remove(num);
        Debug.Log("byte[] list2 = " + array.Count);
        arr = new byte[array.Count][];

        Debug.Log("new byte[] = " + arr.Length);

        for (int i = 0; i < array.Count; i++)
        {
            arr[i] = (byte[])array[i];
        }

        return arr;
    }
    #endregion

    #endregion
    #endregion
}
