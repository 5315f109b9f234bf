/*
 * Waits for the click sound to finish, then loads either the previous scene or the "Loading"
 * scene, storing the loader's target under "LoadSceneName". If "TeachOver" was 1 at Awake, the
 * target is "MainPlay" plus the chosen number, so 2 gives "MainPlay2". Otherwise the target is
 * "TeachPlay", and the number is kept under "TeachSelectGround".
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectGround : MonoBehaviour {
    private const string str_UpSceneName = "Load3SelectCar";            //上個場景
    private const string str_PlaySceneName = "MainPlay";                //下個場景
    private const string str_LoadName = "Loading";                      //讀取條場景
    private const string str_LoadSceneName = "LoadSceneName";           //讀取條下個場景
    private const string str_NextTeachName = "TeachPlay";               //下個場景
    private const string str_TeachSelectGround = "TeachSelectGround";   //隸屬哪個關卡

    private int it_ToSceneNum;                                          //去哪個場景
    private AudioSource ButtonAudioSource;
    private bool bl_LoadUpScene;
    private bool bl_LoadMainPlayScene;

    //有無教學過
    private int it_TeachOver;

    private void Awake()
    {
        ButtonAudioSource = gameObject.GetComponent<AudioSource>();
        // Read only once, so a change made later in this scene is not seen.
        it_TeachOver = PlayerPrefs.GetInt("TeachOver", 0);
    }

    // Use this for initialization
    void Start ()
    {
        
    }

    void Update()
    {
        LoadUpScenePlayEnd();
        LoadMainPlayScenePlayEnd();
    }

    //回上一個場景
    public void LoadUpScene()
    {
        ButtonAudioSource.Play();
        if (!bl_LoadMainPlayScene && !bl_LoadUpScene)
            bl_LoadUpScene = true;
    }

    //回上一個場景 在聲音停止後
    private void LoadUpScenePlayEnd()
    {
        if (bl_LoadUpScene && !ButtonAudioSource.isPlaying)
            Application.LoadLevel(str_UpSceneName);
    }

    //選擇完場地的按鈕
    public void LoadMainPlayScene(int SceneNum)
    {
        ButtonAudioSource.Play();
        // The first click wins; later clicks only replay the sound and do not change the chosen
        // number.
        if (!bl_LoadMainPlayScene && !bl_LoadUpScene)
        {
            bl_LoadMainPlayScene = true;
            it_ToSceneNum = SceneNum;
        }
    }

    private void LoadMainPlayScenePlayEnd()
    {
        if (bl_LoadMainPlayScene && !ButtonAudioSource.isPlaying)       //播放完成後
        {
            if (it_TeachOver.Equals(1))
            {
                PlayerPrefs.SetString(str_LoadSceneName, str_PlaySceneName + it_ToSceneNum);
                Application.LoadLevel(str_LoadName);       //開啟下一個場景
            }
            else
            {
                PlayerPrefs.SetInt(str_TeachSelectGround, it_ToSceneNum);   //存取隸屬哪個關卡
                PlayerPrefs.SetString(str_LoadSceneName, str_NextTeachName);    //讀取條下個場景
                Application.LoadLevel(str_LoadName);       //開啟下一個場景

            }
        }
    }
}
