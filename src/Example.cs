/*
 * Wraps the ByteDance Union SDK's rewarded video ads and routes their results into the game. Start
 * puts LoadRewardAd, ShowRewardAd and DisposeAds into MyDelegate and loads the first ad. The load
 * listener stores the ad in rewardAd, ShowRewardAd plays it or shows a network warning, and
 * DisposeAds clears it so a new load can proceed. When a video closes, the interaction listener
 * reads ScriptStaticClass.mVideoType, which callers such as AdvertisingBrick set before playing,
 * grants that reward and resets the type to None.
 */
using ByteDance.Union;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 穿山甲相关功能展示示例
/// </summary>
public sealed class Example : Reference
{
    private AdNative adNative;//获取广告对象
    private RewardVideoAd rewardAd; //激励视频广告对象
    private AndroidJavaObject activity;
    private AndroidJavaObject mNativeAdManager;

    void Start()
    {
        //初始化监听事件
        ViewingTimes.Instance.mono = this;
        MyDelegate.AdvertDelegateLoad = LoadRewardAd;
        MyDelegate.AdvertDelegatePlay = ShowRewardAd;
        MyDelegate.AdvertDelegateUnload = DisposeAds;
        // Load runs through the delegate just assigned, so the first ad request starts as soon as
        // this component starts.
        MyDelegate.AdvertDelegateLoad();
    }

    /// <summary>
    /// 获取广告对象
    /// </summary>
    private AdNative AdNative
    {
        get
        {
            // The AdNative is created on first access and reused for every later request.
            if (this.adNative == null)
            {
                this.adNative = SDK.CreateAdNative();
            }

            return this.adNative;
        }
    }

    /// <summary>
    /// 加载激励视频广告
    /// </summary>
    public void LoadRewardAd()
    {
        Debug.Log("加载广告");
        // Only one loaded ad is kept. rewardAd is filled only by the load callback, so DisposeAds
        // must clear it before another load can get past this check.
        if (this.rewardAd != null)
        {
            Debug.LogError("广告已经加载");
            return;
        }

        // The slot asks for a vertical video with deep links allowed, a 1080x1920 image size and a
        // reward amount of 3. The listener gets this instance so the loaded ad can be stored on
        // it.
        AdSlot slot = new AdSlot.Builder()
            .SetCodeId("YOUR_REWARD_AD_CODE_ID") //广告位id
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(1080, 1920)
            .SetRewardName("金币") // 奖励的名称
            .SetRewardAmount(3)  //奖励的数量
            .SetUserID("") // 用户id,必传参数
            .SetMediaExtra("") //附加参数，可选
            .SetOrientation(AdOrientation.Vertical) //必填参数，期望视频的播放方向：AdOrientation.HORIZONTAL  or  AdOrientation.VERTICAL
            .Build();

        //请求激励视频广告
        AdNative.LoadRewardVideoAd(slot, new RewardVideoAdListener(this));
    }

    /// <summary>
    /// 显示激励视频广告
    /// </summary>
    public void ShowRewardAd()
    {
        Debug.Log("播放广告");
        // No ad has loaded, for example because the load failed or has not called back yet. For
        // the main-interface video, the background music is restarted when sound is on, and then
        // the warning popup is shown.
        if (this.rewardAd == null)
        {
            if (ScriptStaticClass.mVideoType == VideoType.MaininterfaceisVideo && PlayerPrefs.GetInt(AudioCon) == 2)
            {
                AudioController.Audio.Play();
            }
            Windows("请检查您的网络连接!", 0.6f);
            return;
        }
        //展示广告
        this.rewardAd.ShowRewardVideoAd();
    }
    /// <summary>
    /// 视频回调监听
    /// </summary>
    private sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private Example example;

        public RewardVideoAdListener(Example example)
        {
            this.example = example;
        }
        //激励视频广告请求错误时的回调函数
        public void OnError(int code, string message)
        {
            // This only logs. rewardAd stays null, so a later ShowRewardAd shows the network
            // warning.
            Debug.Log("OnRewardError: " + message);
        }
        //  激励视频素材加载完成的回调
        /// <param name="ad">激励视频回调</param>
        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            // Listeners are attached before the ad is stored, so the ad is fully wired by the time
            // ShowRewardAd can reach it.
            Debug.Log("OnRewardVideoAdLoad");

            //注册交互事件监听
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(this.example));
            //设置下载监听
            ad.SetDownloadListener(new AppDownloadListener(this.example));

            //赋值当前视频给类
            this.example.rewardAd = ad;
        }
        //视频缓存成功时回调（video cache success callback）
        public void OnRewardVideoCached()
        {
            Debug.Log("OnRewardVideoCached");
        }
    }
    /// <summary>
    /// 激励视频广告交互回调
    /// </summary>
    private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private Example example;

        public RewardAdInteractionListener(Example example)
        {
            this.example = example;
        }
        //激励视频广告当前展示回调（reward video show callback）
        public void OnAdShow()
        {
            Debug.Log("rewardVideoAd show");
        }
        //视频广告的点击回调（video bar click callback）
        public void OnAdVideoBarClick()
        {
            Debug.Log("rewardVideoAd bar click");
        }
        //视频广告关闭回调（video close callback）
        public void OnAdClose()
        {
            // The reward branches below are separate ifs, but each one sets mVideoType to None, so
            // at most one runs per close. A close with type None grants nothing but is still
            // counted below.
            Debug.Log("广告关闭");
            //复活逻辑
            if (ScriptStaticClass.mVideoType == VideoType.ResurrectionVideo)
            {
                //复活
                MyDelegate.EquipDeathDelegate();
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 3);
                ScriptStaticClass.NumberOfResurrection++;
                // Medal progress is capped at 5: a seventh revive records 5, and a third records
                // 3.
                int ReviveCount = ScriptStaticClass.NumberOfResurrection >= 5 ? 5 : ScriptStaticClass.NumberOfResurrection;
                HomeMedalPopUpLogic.RecordProgress(MedalType.HatTrick, ReviveCount);
                ScriptStaticClass.mVideoType = VideoType.None;
            }
            //双倍金币逻辑
            if (ScriptStaticClass.mVideoType == VideoType.DoubieGoldVideo)
            {
                Debug.Log(ScriptStaticClass.SCORE + "金币数量");
                // This uses integer division: a SCORE of 45 gives (22 + 10) * 2 = 64 gold.
                // GoldMove is stored as 1 before the scene reload.
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + (ScriptStaticClass.SCORE / 2 + 10) * 2);
                PlayerPrefs.SetInt(GoldMove, 1);
                UnityEngine.SceneManagement.SceneManager.LoadScene(SCENESAMPLESCENE);
                // SceneManager.LoadScene finishes loading on the next frame, so this reset still
                // runs.
                ScriptStaticClass.mVideoType = VideoType.None;
            }
            //点击iswacthes  gonggao 
            if (ScriptStaticClass.mVideoType == VideoType.MaininterfaceisVideo)
            {
                Debug.Log("看视频+50金币,每日十次");
                PlayerPrefs.SetInt(WatchVideo, PlayerPrefs.GetInt(WatchVideo) + 1);
                // The popup and sound callback runs before the callback that calls GoldMove and
                // adds the 50 gold.
                DG.Tweening.DOTween.Sequence().
                    AppendCallback(() =>
                    {
                        Windows("加50金币", 0.6f);
                        MyDelegate.AudioStart(POPUPWINDOW);

                    }).AppendCallback(() =>
                    {
                        MyDelegate.GoldMove();
                        PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 50);
                    });
                ScriptStaticClass.mVideoType = VideoType.None;
            }
            //点击增加次数
            if (ScriptStaticClass.mVideoType == VideoType.VideoCount)
            {
                //解锁
                MyDelegate.VideoXmlCount(MallBacks.BGXmlCountID);//方法会使VideoCount+1;
                Debug.Log("看视频增加次数,获得背景皮肤");
                ScriptStaticClass.mVideoType = VideoType.None;
            }
            if (ScriptStaticClass.mVideoType == VideoType.Skin)
            {
                //增加皮肤的数量，为每次进入游戏会随机生成几率，1/4更换皮肤特性
                MyDelegate.VideoSkin();
                //看广告增加皮肤
                Debug.Log("看视频增加次数,获得人物皮肤");
                ScriptStaticClass.mVideoType = VideoType.None;
            }
            //砸破广告砖
            if (ScriptStaticClass.mVideoType == VideoType.Brick)
            {
                // Completes the AdvertisingBrick flow: it grants 200 gold and 50 score, then makes
                // the snake invincible for 5 seconds.
                Reference.Windows("+50分200金币", 3f);
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 200);
                ScriptStaticClass.SCORE += 50;
                Invincible _invincible = new Invincible(GameObject.FindWithTag(SNAKEMANAGER).GetComponent<SnakeMovement>());
                //让蛇5秒内无敌
                _invincible.EquipDeath(5f);
                //暂停背景音乐
                MyDelegate.AudioPause(false);
                //游戏中开始进入广告砖
                ScriptStaticClass.VideoFocusBool = true;

                // By this point, the music paused by AdvertisingBrick has been resumed and
                // VideoFocusBool is set. The game type that the brick set to Brick is returned to
                // Play next.
                Debug.Log("游戏中吃到了广告砖块触发的逻辑");
                //传递当前蛇的游戏模式，播放中
                ScriptStaticClass.SnakeGameType = GameType.Play;
                //传递广告类型为空类型
                ScriptStaticClass.mVideoType = VideoType.None;
            }
            //增加上天的成绩 观看视频广告
            // AbsCount counts every ad close, of any type.
            PlayerPrefs.SetInt(AbsCount, PlayerPrefs.GetInt(AbsCount) + 1);
            //獎牌顺便就
            HomeMedalPopUpLogic.RecordProgress(MedalType.TheGodOfTheSky, PlayerPrefs.GetInt(AbsCount));
            // The coroutine runs on the Example stored in ViewingTimes.Instance.mono during Start,
            // because this listener is not a MonoBehaviour.
            ViewingTimes.Instance.mono.StartCoroutine(ViewingTimes.GetAbsTime());

        }
        //播放完毕时回调（video complete callback）
        public void OnVideoComplete()
        {
            Debug.Log("视频播放完毕");
        }
        //视频广告出错回调，
        public void OnVideoError()
        {
            Debug.LogError("视频播放错误");
            // Shows the same network warning that ShowRewardAd uses when no ad is loaded.
            Windows("请检查您的网络连接!", 0.6f);
        }
        //视频广告完成回调（reward verify callback）
        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            //看广告直接得到奖励为true，否则为false
            Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName);
        }
    }
    /// <summary>
    /// 下载
    /// </summary>
    private sealed class AppDownloadListener : IAppDownloadListener
    {
        private Example example;

        /// <summary>
        /// This listener's callbacks only write log lines, and none of them changes rewardAd or
        /// game state.
        /// </summary>
        public AppDownloadListener(Example example)
        {
            this.example = example;
        }
        /// <summary>
        /// 未开始下载
        /// </summary>
        public void OnIdle()
        {
        }
        /// <summary>
        /// 下载中
        /// </summary>
        /// <param name="totalBytes"></param>
        /// <param name="currBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="appName"></param>
        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载中，点击下载区域暂停");
        }
        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="totalBytes"></param>
        /// <param name="currBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="appName"></param>
        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载暂停，点击下载区域继续");
        }
        /// <summary>
        /// 下载失败
        /// </summary>
        /// <param name="totalBytes"></param>
        /// <param name="currBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="appName"></param>
        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.LogError("下载失败，点击下载区域重新下载");
        }
        /// <summary>
        /// 下载完成
        /// </summary>
        /// <param name="totalBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="appName"></param>
        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
            Debug.Log("下载完成，点击下载区域重新下载");
        }
        /// <summary>
        /// 安装
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="appName"></param>
        public void OnInstalled(string fileName, string appName)
        {
            Debug.Log("安装完成，点击下载区域打开");
        }
    }

    /// <summary>
    /// 获取原生管理器
    /// </summary>
    /// <returns></returns>
    public AndroidJavaObject GetNativeAdManager()
    {
        // The manager is cached after the first lookup, and the activity is read only once from
        // UnityPlayer.currentActivity. Both lookups go through JNI, so they only work in an
        // Android player.
        if (mNativeAdManager != null)
        {
            return mNativeAdManager;
        }
        //unity 与 原生交互
        if (activity == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        AndroidJavaClass js = new AndroidJavaClass("com.bytedance.android.NativeAdManager");
        mNativeAdManager = js.CallStatic<AndroidJavaObject>("getNativeAdManager");

        return mNativeAdManager;
    }
    #region 广告清空c 
    /// <summary>
    /// 销毁广告
    /// </summary>
    public void DisposeAds()
    {
        Debug.Log("卸载广告");
        // This only drops the reference, so the next LoadRewardAd call can request a fresh ad.
        if (this.rewardAd != null)
        {
            this.rewardAd = null;
        }
    }
    private void OnDestroy()
    {
        // The call goes through the delegate, which is DisposeAds unless another script has
        // replaced it.
        MyDelegate.AdvertDelegateUnload();
    }
    #endregion
}
