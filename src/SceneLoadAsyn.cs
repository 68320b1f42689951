/*
 * Base for menu controllers that start a game: it shows the progress bar, records the chosen mode
 * in PlayerPrefs and hands off to MyDelegate.NextSceneAsync.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadAsyn : Reference
{
    /// <summary>
    /// 进度条
    /// </summary>
    public GameObject SliderController;
    //进入游戏
    public void LoadMain(LoadSceneMain loadScene)
    {
        SliderController.SetActive(true);
        MyDelegate.AudioStart(CLICKBTN);

        //存储当前场景
        if (loadScene == LoadSceneMain.ClassMain)
        {
            PlayerPrefs.SetString(SCENE, CLASSSCENEMAIN);
        }
        else
        {
            // Any value other than ClassMain, including TimeMain, stores the timing scene key.
            PlayerPrefs.SetString(SCENE, TIMINGSCENEMAIN);
        }

        //SnakeController  游戏释放速度计算
        ScriptStaticClass.SnakeGameType = GameType.Play;

        MyDelegate.NextSceneAsync();
    }
}
