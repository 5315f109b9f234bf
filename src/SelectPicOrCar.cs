/*
 * Three buttons share one click sound and compete for a single pending destination. Each setter
 * checks all three flags, so only the first click's target is kept. Update polls each target and,
 * once the sound has stopped, unloads unused assets and loads that scene.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SelectPicOrCar : MonoBehaviour
{
    private const string str_SelectCarSceneName = "Load3SelectCar";
    private const string str_SelectPicSceneName = "Load3SelectPic";
    private const string str_LoadUpSceneName = "Load1StartButton";

    private AudioSource ButtonAudioSource;
    private bool bl_SelectCar;
    private bool bl_SelectPic;
    private bool bl_LoadUpScene;

    // Use this for initialization
    private void Awake()
    {
        ButtonAudioSource = gameObject.GetComponent<AudioSource>();
    }

    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        SelectCarPlayEnd();
        SelectPicPlayEnd();
        LoadUpScenePlayEnd();
	}


    //開啟選車場景
    public void SelectCar()
    {       
        ButtonAudioSource.Play();

        // Later clicks still replay the sound, which holds back the pending load until it ends.
        if (!bl_SelectCar && !bl_SelectPic && !bl_LoadUpScene)
            bl_SelectCar = true;
    }

    //開啟選圖場景
    public void SelectPic()
    {        
        ButtonAudioSource.Play();

        if (!bl_SelectCar && !bl_SelectPic && !bl_LoadUpScene)
            bl_SelectPic = true;
    }

    //開啟上個場景
    public void LoadUpScene()
    {        
        ButtonAudioSource.Play();

        if (!bl_SelectCar && !bl_SelectPic && !bl_LoadUpScene)
            bl_LoadUpScene = true;
    }

    private void SelectCarPlayEnd()
    {
        if (bl_SelectCar && !ButtonAudioSource.isPlaying)
        {
            // Unused assets are released before the scene switch; the loaded scene is the one
            // named in the constant.
            Resources.UnloadUnusedAssets();
            Application.LoadLevel(str_SelectCarSceneName);
        }
    }

    private void SelectPicPlayEnd()
    {
        if (bl_SelectPic && !ButtonAudioSource.isPlaying)
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel(str_SelectPicSceneName);
        }
    }

    private void LoadUpScenePlayEnd()
    {
        if (bl_LoadUpScene && !ButtonAudioSource.isPlaying)
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel(str_LoadUpSceneName);
        }
    }
}
