/*
 * DoPhoto plays a sound, hides ViewButtons, shows HideButtons, requests a numbered screenshot and
 * bumps the persistent "ImageNum" counter. Update then waits 0.7 seconds and loads "MyImage". With
 * the counter at 3, the file is "MyPic3.png" and the counter becomes 4.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class SelectPicDoPhoto : MonoBehaviour {
    private const float ft_DoPhotoNeedTime = 0.7f;

    public GameObject[] ViewButtons;            //關掉的按鈕
    public GameObject[] HideButtons;            //出現的按鈕

    private bool bl_ScreenStartDoPhoto;         //控制螢幕開始截圖
    private bool bl_state_ScreenShotEnd;        //截圖結束(ScreenShot已經存檔完成了)
    private float ft_TimeDoPhoto;               //經過拍照時間

    //聲音
    private AudioSource DoPhotoAudioSource;
    private int it_ImageNum;

    private void Awake()
    {
        DoPhotoAudioSource = gameObject.GetComponent<AudioSource>();
        it_ImageNum = PlayerPrefs.GetInt("ImageNum", 0);
    }


    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        TimeCount(ft_DoPhotoNeedTime);
        if (bl_state_ScreenShotEnd)
            Application.LoadLevel("MyImage");
    }

    public void DoPhoto()
    {
        // The flag blocks a second capture while the timer runs.
        if (!bl_ScreenStartDoPhoto)
        {
            DoPhotoAudioSource.Play();

            for (int i = 0; i < ViewButtons.Length; i++)        //關掉按鈕
                ViewButtons[i].SetActive(false);
            for (int i = 0; i < HideButtons.Length; i++)        //啟用按鈕
                HideButtons[i].SetActive(true);
            //截圖                         //檔名
            Application.CaptureScreenshot("MyPic" + it_ImageNum + ".png");
            it_ImageNum++;
            // The counter is saved immediately, so a restart does not reuse the name.
            PlayerPrefs.SetInt("ImageNum", it_ImageNum);
            bl_ScreenStartDoPhoto = true;
        }
    }

    //計時
    private void TimeCount(float NeedTime)
    {
        if (bl_ScreenStartDoPhoto)
            ft_TimeDoPhoto += Time.deltaTime;

        // The timer only grows while the flag is set; once it passes the threshold, the state
        // resets and the scene switch is armed.
        if (ft_TimeDoPhoto > NeedTime)
        {
            bl_ScreenStartDoPhoto = false;
            ft_TimeDoPhoto = 0;
            bl_state_ScreenShotEnd = true;
        }
    }
}
