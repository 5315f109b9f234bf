/*
 * Downloads the same semicolon-separated list used by ToParentControl, then fetches numbered PNG
 * images from a server and shows them on this object's Image. With bl_OnlyLoadNew it loads only
 * the image for the last listed app; otherwise it loads one image per listed app, one after
 * another. Once a sprite is in place, Update rotates through the sprites every ft_ChangeSpriteTime
 * seconds and reports the shown index to ToParentControl, so the gate opens the matching link.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Image))]
public class UILoadWWW : MonoBehaviour
{
    protected const string str_AppidsURL = "http://www.apphost.example/app/appids.txt";

    protected const string str_AppNum = "AppNum";
    protected const string str_WebFendaNex = "http://www.apphost.example/ckupload/images/";
    protected const string str_ImageType = ".png";


    [SerializeField]
    public ToParentControl ToParentControlScript;


    protected string[] str_AppInfo;

    [SerializeField]
    public float ft_ChangeSpriteTime = 3;
    [SerializeField]
    protected bool bl_OnlyLoadNew = true;
    /// <summary>
    /// Default used when offline; when online it is replaced by the list's first entry, clamped.
    /// </summary>
    protected int it_LoadNum = 2;  //可能的最多广告数
    /// <summary>
    /// Image file numbers start here: slot i loads StartNum + i, so 10000, 10001 and so on.
    /// </summary>
    protected int StartNum = 10000;
    protected Image ButtonImage;



    protected string[] str_LoadWWWSrc;
    protected Sprite[] SpriteLoads;
    protected float ft_Time;

    /// <summary>
    /// Each sprite is cut from the 128 by 128 pixel square at the texture's lower-left corner, so
    /// textures need to be at least that size.
    /// </summary>
    protected Rect SpriteRect = new Rect(0, 0, 128, 128);
    protected Vector2 Pivot = new Vector2(0.5f, 0.5f);

    protected int it_NowSprite;

    /// <summary>
    /// Turned on only after a sprite is shown; it gates rotation here and the one-time move in
    /// UILoadWWWToTarget.
    /// </summary>
    protected bool bl_ChangeSprite = false;

    protected int it_RealSpriteNum;
    // Use this for initialization
    void Awake()
    {
        AwakeDo();
    }
    IEnumerator Start()
    {

        if (!Application.internetReachability.Equals(NetworkReachability.NotReachable))
        {
            WWW wwwApp = new WWW(str_AppidsURL);
            yield return wwwApp;

            if (wwwApp.error == null)
            {
                str_AppInfo = wwwApp.text.Split(';');
                if (str_AppInfo[0] != null)
                {
                    int.TryParse(str_AppInfo[0], out it_LoadNum);
                    // Clamping keeps the count within the ids listed after it: "5;111;222" parses
                    // 5 and clamps to 2, and unparsable text gives 0.
                    it_LoadNum = Mathf.Clamp(it_LoadNum, 0, str_AppInfo.Length - 1);
                }
                else
                {

                    it_LoadNum = 0;
                }
            }
            else
            {
                it_LoadNum = 0;
            }


            if (!bl_OnlyLoadNew)
            {
                if (!it_LoadNum.Equals(0))
                {
                    str_LoadWWWSrc = new string[it_LoadNum];
                    SpriteLoads = new Sprite[it_LoadNum];
                    for (int i = 0; i < it_LoadNum; i++)
                    {
                        str_LoadWWWSrc[i] = str_WebFendaNex + (StartNum + i) + str_ImageType;
                    }
                    WWW[] wwwImages = new WWW[it_LoadNum];
                    for (int i = 0; i < it_LoadNum; i++)
                    {
                        wwwImages[i] = new WWW(str_LoadWWWSrc[i]);
                        // Requests run one after another, and each is waited on before the next
                        // starts.
                        yield return wwwImages[i];
                    }

                    yield return wwwImages;

                    for (int i = 0; i < it_LoadNum; i++)
                    {
                        if (wwwImages[i].error == null && wwwImages[i].texture != null)
                        {
                            SpriteLoads[i] = Sprite.Create(wwwImages[i].texture, SpriteRect, Pivot);
                            // Counts successes only; failed slots stay null in SpriteLoads and are
                            // skipped when rotating.
                            it_RealSpriteNum++;

                        }
                    }

                    if (it_RealSpriteNum > 0 && wwwImages[it_RealSpriteNum - 1].isDone)
                    {
                        // Rotation starts even if slot 0 failed; the Image then keeps its current
                        // sprite until a loaded slot comes up.
                        if (SpriteLoads[0] != null)
                        {
                            ButtonImage.sprite = SpriteLoads[0];
                        }
                        bl_ChangeSprite = true;
                    }
                }
            }
            else
            {
                // With a single slot, ChangeSprite always wraps back to index 0.
                it_RealSpriteNum = 1;
                str_LoadWWWSrc = new string[it_RealSpriteNum];
                SpriteLoads = new Sprite[it_RealSpriteNum];

                // Loads the image for the last counted app: with a count of 2 that is file 10001.
                str_LoadWWWSrc[0] = str_WebFendaNex + (StartNum + it_LoadNum - 1) + str_ImageType;


                WWW wwwImages = new WWW(str_LoadWWWSrc[0]);
                yield return wwwImages;

                if (wwwImages.error == null && wwwImages.texture != null)
                {
                    SpriteLoads[0] = Sprite.Create(wwwImages.texture, SpriteRect, Pivot);
                }

                if (wwwImages.isDone && SpriteLoads[0] != null)
                {
                    ButtonImage.sprite = SpriteLoads[0];
                    bl_ChangeSprite = true;
                }
            }
        }
    }

    void Update()
    {
        UpdateDo();

    }


    protected void AwakeDo()
    {
        ButtonImage = this.gameObject.GetComponent<Image>();

    }

    protected void UpdateDo()
    {
        if (bl_ChangeSprite)
        {
            TimeControlChangeSprite();
        }

    }

    private void TimeControlChangeSprite()
    {
        ft_Time += Time.deltaTime;
        if (ft_Time > ft_ChangeSpriteTime)
        {
            ChangeSprite();
            ft_Time = 0;
        }
        else
        {

        }
    }

    private void ChangeSprite()
    {
        // Wraps around: with three slots the index runs 0, 1, 2, 0.
        if (it_NowSprite < SpriteLoads.Length - 1)
        {
            it_NowSprite++;
        }
        else
        {
            it_NowSprite = 0;
        }
        // A null slot leaves the current sprite and selection unchanged, though the index still
        // advances.
        if (SpriteLoads[it_NowSprite] != null)
        {
            ButtonImage.sprite = SpriteLoads[it_NowSprite];
            if (!bl_OnlyLoadNew)
            {
                ToParentControlScript.SetNowSellectApp(it_NowSprite);
            }
            else
            {
                ToParentControlScript.SetNowSellectApp(it_LoadNum - 1);
            }
        }
    }
}
