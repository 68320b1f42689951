/*
 * Drives the gold panel. The gold label is refreshed from storage every frame, and each button
 * plays a short press animation before its action runs. The video button plays an advert, and the
 * share button slides in the share panel. The four daily-task buttons load a main scene through
 * LoadMain: classic for the classic and ten-game tasks, timed for the timing and thirteen-game
 * tasks.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 金币界面的相关的功能脚本
/// </summary>
public class MoneyButton : SceneLoadAsyn
{
    /// <summary>
    /// 关于分享界面 
    /// </summary>
    public GameObject moneyShareUI;

    /// <summary>
    /// 自己的金币数
    /// </summary>
    public Text money;
    /// <summary>
    /// 自己的金币按钮
    /// </summary>
    public Button MoneyBtn;
    /// <summary>
    /// 看视频
    /// </summary>
    public Button WatchVideoBtn;
    /// <summary>
    /// 分享
    /// </summary>
    public Button ShareBtn;
    /// <summary>
    /// 每日经典
    /// </summary>
    public Button DailyClassicBtn;
    /// <summary>
    /// 每日计时
    /// </summary>
    public Button TheDailyTimingBtn;
    /// <summary>
    /// 每日十局
    /// </summary>
    public Button TenGamesofTheDayBtn;
    /// <summary>
    /// 每日十三旬
    /// </summary>
    public Button ThirteeninningPerDayBtn;

    void Start()
    {
        // The close button hides this whole panel at once, without the press animation.
        MoneyBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            MyDelegate.AudioStart(CLICKBTN);
            
        });
        // Listeners are added, not replaced, so LoadedMoney must run only once per object or each
        // click will fire its action several times.
        LoadedMoney();       
    }
    private void Update()
    {
        // Refreshing every frame shows gold changed by other scripts without needing any callback.
        money.text = NumGold(PlayerPrefs.GetInt(GOLD));
    }
    public void LoadedMoney()
    {
        /// 看视频按钮添加点击事件
        WatchVideoBtn.onClick.AddListener(()=>
        {
            BtnGoScale(WatchVideoBtn, ()=> {
                OnWatchVideoBtn();
            });          
            // The click sound plays at once, while the video action waits for the press animation
            // to finish.
            MyDelegate.AudioStart(CLICKBTN);
        });
        /// <summary>
        /// 分享按钮
        /// </summary>
        ShareBtn.onClick.AddListener(() =>
        {
            BtnGoScale(ShareBtn, () => {
                OnShareBtn();
            });
            // This flag is cleared at click time, before the share panel opens after the
            // animation.
            ScriptStaticClass.SamShareGoldMove = false;
            MyDelegate.AudioStart(CLICKBTN);
        });
        /// <summary>
        /// 每日经典
        /// </summary>
        DailyClassicBtn.onClick.AddListener(() =>
        {
            BtnGoScale(DailyClassicBtn , ()=> {
             
                LoadMain(LoadSceneMain.ClassMain);
            });
           

        });
        /// <summary>
        /// 每日计时
        /// </summary>
        TheDailyTimingBtn.onClick.AddListener(() =>
        {
            BtnGoScale(TheDailyTimingBtn, ()=> {
                LoadMain(LoadSceneMain.TimeMain);
            });
            

        });
        /// <summary>
        /// 每日十局
        /// </summary>
        TenGamesofTheDayBtn.onClick.AddListener(() =>
        {
            BtnGoScale(TenGamesofTheDayBtn, () => {
                LoadMain(LoadSceneMain.ClassMain);
            });


        });
        /// <summary>
        /// 每日十三旬
        /// </summary>
        ThirteeninningPerDayBtn.onClick.AddListener(() =>
        {
            BtnGoScale(ThirteeninningPerDayBtn, () => {
                LoadMain(LoadSceneMain.TimeMain);
            });

        });
    }
    /// <summary>
    /// 看视频按钮方法
    /// </summary>
    private void OnWatchVideoBtn()
    {
     
            // Both branches pause the music, then play, unload and reload the advert. Only when
            // fewer than 10 watches are stored is the video type marked as the main-interface one.
            if (PlayerPrefs.GetInt(WatchVideo) < 10)
        {
            AudioController.Audio.Pause();           
            MyDelegate.AdvertDelegatePlay();
            MyDelegate.AdvertDelegateUnload();
            MyDelegate.AdvertDelegateLoad();
            ScriptStaticClass.mVideoType = VideoType.MaininterfaceisVideo;
        }
        else
        {
            AudioController.Audio.Pause();            
            MyDelegate.AdvertDelegatePlay();
            MyDelegate.AdvertDelegateUnload();
            MyDelegate.AdvertDelegateLoad();
        }
    }

    /// <summary>
    /// 分享按钮先注销再看不影响主页面
    /// </summary>
    private void OnShareBtn()
    {
        moneyShareUI.SetActive(true);
        // A zero-duration tween snaps the panel's inner child down to local y -1200, then it
        // slides up to 0 over 0.5 s.
        moneyShareUI.transform.GetChild(0).GetChild(0).DOLocalMoveY(-1200, 0);
        moneyShareUI.transform.GetChild(0).GetChild(0).DOLocalMoveY(0, 0.5f);
        
    }

    /// <summary>
    /// 按钮点击的时候有一个缩放动画
    /// </summary>
    private void BtnGoScale(Button _Button,UnityAction action)
    {

        // The button's first child shrinks to 0.9 over 0.05 s. At 0.05 s a separate tween scales
        // it back to 1. Because the sequence itself lasts only 0.05 s, the action runs about when
        // the scale-back starts.
        DOTween.Sequence()
             .Append(_Button.transform.GetChild(0).DOScale(new Vector3(0.9f,0.9f,0.9f),0.05f))
             .InsertCallback(0.05f, () =>{
              _Button.transform.GetChild(0).DOScale(new Vector3(1,1,1), 0.05f);
                                  }).AppendCallback(()=> {
             action();
         });



    }

}
