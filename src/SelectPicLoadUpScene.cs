/*
 * Returns to "Load4SelectGround" once the click sound finishes: LoadUpScene plays the sound and
 * sets a flag, and Update loads the scene when the source stops playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SelectPicLoadUpScene : MonoBehaviour {
    private const string str_UpSceneName = "Load4SelectGround";            //上個場景

    private AudioSource ButtonAudioSource;
    private bool bl_LoadUpScene;

    private void Awake()
    {
        ButtonAudioSource = gameObject.GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        LoadUpScenePlayEnd();
    }

    //回上一個場景
    public void LoadUpScene()
    {
        ButtonAudioSource.Play();
        // Repeated clicks keep the flag set but restart the sound, which delays the load.
        if (!bl_LoadUpScene)
            bl_LoadUpScene = true;
    }

    //回上一個場景 在聲音停止後
    private void LoadUpScenePlayEnd()
    {
        if (bl_LoadUpScene && !ButtonAudioSource.isPlaying)
            Application.LoadLevel(str_UpSceneName);
    }
}
