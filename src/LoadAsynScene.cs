/*
 * Once MyDelegate.NextSceneAsync is called, loads the scene named by the stored SCENE key in the
 * background and mirrors progress on a slider and a percent label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// 挂载到背景图上负责场景的异步读取
/// </summary>
public class LoadAsynScene : Reference
{
    /// <summary>
    /// 加载的过程数值
    /// </summary>
    public Text Progress;
    /// <summary>
    /// 加载的进度值
    /// </summary>
    private float ProgressValue;
    /// <summary>
    /// 加载的进度条
    /// </summary>
    public Slider _Slider;
    /// <summary>
    /// 用来储存加力场景的方法获取设置等
    /// </summary>
    private AsyncOperation async;

    void Start()
    {
        MyDelegate.NextSceneAsync = LoadSceneValue;
    }
    void LoadSceneValue()
    {
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync(PlayerPrefs.GetString(Reference.SCENE));
        //先不允许场景添加
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // While activation is held back, progress stops at 0.9, so any value from there on is
            // shown as complete. For example, 0.45 shows as 45%.
            if (async.progress < 0.9f)
            {
                ProgressValue = async.progress;
            }
            else
            {
                ProgressValue = 1;
            }
            _Slider.value = ProgressValue;

            Progress.text = (int)(_Slider.value * 100) + "%";

            if (ProgressValue >= 0.9f)
            {
                // Activation is released only once the bar is full, which lets isDone become true
                // and ends the loop.
                async.allowSceneActivation = true;
            }
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }

}
