/*
 * Runs a parental gate over a panel: opening it hides the play and parent buttons, and holding two
 * touches fills a slider until the action picked with SetButtonTo runs. Start downloads a
 * semicolon-separated list whose first entry is a count and whose remaining entries are app ids,
 * and turns the ids into store links. SetNowSellectApp, fed by the UILoadWWW carousel, picks which
 * link the apply action opens, and choosing a button freezes that pick until CloseForParent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]


public class ToParentControl : MonoBehaviour
{
    /// <summary>
    /// Values accepted by SetButtonTo; any other number makes the gate do nothing when the slider
    /// fills.
    /// </summary>
    private const int ToParent = 0;
    private const int ToApply = 1;
    private const int ToSpeak = 2;

    //ID
    public string str_ToSpeakID = "988784736";


    private const string str_To = "https://itunes.apple.com/app/id";

    private const string str_AppidsURL = "http://www.apphost.example/app/appids.txt";

    public GameObject PlayButton;
    public GameObject ForParent;
    public GameObject ToParentButton;

    public GameObject CloseButton;


    public Slider JinduSlider;

    private string[] str_HttpApply;


    private int it_LoadNum = 0;

    private AudioSource ButtonAudioSource;
    private int it_ButtonControl = 0;
    /// <summary>
    /// Set by SetButtonTo and cleared by CloseForParent; while it is set, carousel updates cannot
    /// change it_NowSelectApp.
    /// </summary>
    private bool bl_ButtonClicked = false;

    private int it_NowSelectApp = 0;

    private string[] str_AppInfo;



    private string str_HttpSpeak;


    void Awake()
    {
        ForParent.SetActive(false);
        ButtonAudioSource = this.gameObject.GetComponent<AudioSource>();
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // When offline, str_HttpApply stays null, and the apply action checks for that before
        // opening a link.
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

            // A count of 0, from a failed request or an unparsable first entry, leaves
            // str_HttpApply null.
            if (!it_LoadNum.Equals(0))
            {
                // The array length comes from the number of entries, not from the parsed count:
                // the text "3;111;222" gives two links, str_To plus "111" and str_To plus "222".
                str_HttpApply = new string[str_AppInfo.Length - 1];
                for (int i = 0; i < str_HttpApply.Length; i++)
                {
                    str_HttpApply[i] = str_To + str_AppInfo[i + 1];
                }
            }
        }

        str_HttpSpeak = str_To + str_ToSpeakID;
    }

    // Update is called once per frame
    void Update()
    {
        InputControl();
    }

    public void OpenForParent()
    {
        ButtonAudioSource.Play();
        PlayButton.SetActive(false);
        ToParentButton.SetActive(false);

        ForParent.SetActive(true);
    }

    public void CloseForParent()
    {
        ButtonAudioSource.Play();

        ForParent.SetActive(false);
        ToParentButton.SetActive(true);
        PlayButton.SetActive(true);
        bl_ButtonClicked = false;
    }


    private void InputControl()
    {
        if (ForParent.activeSelf)
        {

            if (Input.touchCount.Equals(2))
            {
                // The slider gains 0.5 per second only while exactly two fingers touch, so it
                // passes 0.99 after about 1.98 seconds; any other touch count resets it to 0.
                JinduSlider.value += Time.deltaTime * 0.5f;
            }
            else
            {
                JinduSlider.value = 0;
            }

            if (JinduSlider.value > 0.99f)
            {


                switch (it_ButtonControl)
                {
                    case ToParent: Application.LoadLevel("ParentScene"); break;
                    case ToApply:
                        {
                            JinduSlider.value = 0;
                            CloseForParent();
                            if (str_HttpApply != null && it_NowSelectApp >= 0 && it_NowSelectApp < str_HttpApply.Length)
                            {
                                Application.OpenURL(str_HttpApply[it_NowSelectApp]);
                            }
                        }
                        break;
                    case ToSpeak:
                        {
                            JinduSlider.value = 0;
                            CloseForParent();
                            Application.OpenURL(str_HttpSpeak);
                        }
                        break;
                    default:
                        break;
                }

            }
        }
    }

    public void SetButtonTo(int ButtonNum)
    {
        bl_ButtonClicked = true;
        it_ButtonControl = ButtonNum;
    }

    public void SetNowSellectApp(int ImageNum)
    {
        if (!bl_ButtonClicked)
            it_NowSelectApp = ImageNum;
    }
}
