/*
 * Takes the target scene name from the inspector or, when that is empty, from the PlayerPrefs key
 * LoadSceneName. A coroutine started in Start loads that scene asynchronously, and Update mirrors
 * the load progress on a slider each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    #region property
    /// <summary>
    /// 加载要进入的场景.
    /// </summary>
    [SerializeField]
    protected string str_LoadSceneName = string.Empty;

    /// <summary>
    /// 显示读取进度的滚动条.
    /// </summary>
    [SerializeField]
    protected Slider LoadProgress;

    /// <summary>
    /// 异步加载到下一个场景
    /// </summary>
    protected AsyncOperation AsyncLoadToNext;
    #endregion

    protected void Awake()
    {
        if (str_LoadSceneName.Equals(string.Empty))
        {
            str_LoadSceneName = PlayerPrefs.GetString("LoadSceneName");
        }
    }

    protected void Start()
    {
        StartCoroutine(LoadToNext());
    }

    protected void Update()
    {
        UpdateLoadProgress();
    }

    /// <summary>
    /// 异步加载要进入的场景
    /// </summary>
    /// <returns>每帧必须继续</returns>
    protected IEnumerator LoadToNext()
    {
        // Waits until the current frame has finished rendering before the load begins.
        yield return new WaitForEndOfFrame();
        AsyncLoadToNext = Application.LoadLevelAsync(str_LoadSceneName);

        yield return AsyncLoadToNext;

        // Runs only after the load operation has completed.
        LoadProgress.value = AsyncLoadToNext.progress;
    }

    protected void UpdateLoadProgress()
    {
        //最大为90%,当加载完成的时候会直接跳到100%

        if (AsyncLoadToNext != null)
        {
            if (AsyncLoadToNext.progress < 0.9f)
            {
                LoadProgress.value = AsyncLoadToNext.progress;
            }
            else
            {
                LoadProgress.value = 1;
            }
        }
        else if (LoadProgress.value > 0)
        {
            LoadProgress.value = 1;
        }
    }
}
