/*
 * At start, loads the sample scene additively and fades the logo and background out over one
 * second, then unloads the launch page scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 加载页面播放加载动画加载下一个场景
/// </summary>
public class LoadPage : Reference
{
    public Image LoadPageBg;
    public Image LoadLogo;

    /// <summary>
    /// 自己的协程
    /// </summary>
    public IEnumerator IEOnloadScene;
   
    void Start()
    {
        IEOnloadScene = OnLoadScene();
        StartCoroutine(IEOnloadScene);
    }


    IEnumerator OnLoadScene()
    {               
        SceneManager.LoadScene(Reference.SCENESAMPLESCENE, LoadSceneMode.Additive);
        LoadLogo.DOFade(0, 1);
        LoadPageBg.DOFade(0, 1);
        yield return new WaitForSeconds(1);
        SceneManager.UnloadSceneAsync("TheLaunchPage");
    }

    private void OnDestroy()
    {
        // Stopping the stored enumerator ends the exact coroutine that Start began.
        StopCoroutine(IEOnloadScene);
    }

}
