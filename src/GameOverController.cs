/*
 * Runs the end-of-round screens. Init resets the revive widgets, records the score and medal
 * progress and shows the gold reward. It then branches on SnakeGameType: after a death it animates
 * the revive offer, and a stage run goes straight to the results. CloseforGold, reached from Init
 * or the close button, swaps the revive panel for the results panel, updates the per-mode best
 * score and starts SubmitScore. The buttons start the revive or double-gold video, open the share
 * panel, or claim the gold and load another scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using CI.HttpClient;
using System.Collections.Generic;
using System;

public class GameOverController : Reference
{
    #region Snake
    [Header("SnakeOver")]
    public GameObject SnakeOver;
    public Button WatchVideoCometolife;//观看广告复活
    public Button ClosetheResurrection;//关闭复活
    public Button GetGoldConins;//直接领取金币
    public Text HandText;
    #endregion

    #region Game
    [Header("GameOver")]
    public GameObject NewScoreImage;//新纪录
    public GameObject OverShareUI;//分享UI
    public GameObject GameOver;//结算
    public GameObject gameOverBackgtound;//背景
    public Text NowText;//本次分数
    public Text MaxScore;//最高分
    public Text Money;//金币数

    public Button Flaunt;//炫耀
    public Button WatchVideoRective;//看广告金币翻倍
    #endregion

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Alpha zero and scale zero are the start values that SnakeOvertor tweens from. The close
        // button stays non-clickable until that sequence enables it.
        SnakeOver.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        WatchVideoCometolife.transform.localScale = Vector3.zero;
        HandText.transform.localScale = Vector3.zero;
        ClosetheResurrection.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        ClosetheResurrection.interactable = false;
        ScriptStaticClass.SceneType = SceneTypes.Over;
        switch (ScriptStaticClass.SnakeGameType)
        {
            case GameType.Death:
                StartCoroutine(SnakeOvertor());
                break;
            case GameType.Stage:
                StartCoroutine(CloseforGold());
                break;
        }
        NowText.text = ScriptStaticClass.SCORE + "";//显示时间
        // GetInt returns 0 for an unset key, so the first round stores just this round's SCORE.
        PlayerPrefs.SetInt(CumulativeScore, ScriptStaticClass.SCORE + PlayerPrefs.GetInt(CumulativeScore));//累计分数
        // Caps the running total for the medal. For example, a total of 12500 records 10000.
        int index = PlayerPrefs.GetInt(CumulativeScore) < 10000 ? PlayerPrefs.GetInt(CumulativeScore) : 10000;
        HomeMedalPopUpLogic.RecordProgress(MedalType.GodOfLoveMedal, index);
        // The reward is half the score using integer division, plus 10. A score of 45 gives 22 +
        // 10 = 32. GetGold pays out the same formula.
        Money.text = "+" + (ScriptStaticClass.SCORE / 2 + 10);
        // Because of integer division, a score of 1001 gives 500 and does not qualify. 1002 gives
        // 501 and does.
        if (ScriptStaticClass.SCORE / 2 > 500)
        {
            HomeMedalPopUpLogic.RecordProgress(MedalType.KnightOfValor);
        }
        ButtonClickClose();//绑定触发事件
    }

    /// <summary>
    /// 蛇死亡
    /// </summary>
    /// <returns></returns>
    private IEnumerator SnakeOvertor()
    {
        SnakeOver.SetActive(true);
        GameOver.SetActive(false);
        SnakeOver.GetComponent<Image>().DOFade(1, 0.5f);
        WatchVideoCometolife.transform.DOScale(Vector3.one, 0.5f);
        HandText.transform.DOScale(Vector3.one, 0.5f);
        // The panel fades in over 0.5 s. After 1 s the watch button pulses between 1x and 1.35x
        // indefinitely. The close option fades in and becomes clickable only after another 2 s.
        yield return new WaitForSeconds(1f);
        WatchVideoCometolife.transform.DOScale(new Vector3(1.35f, 1.35f, 1.35f), 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(2f);
        ClosetheResurrection.GetComponent<Text>().DOFade(1, 1);
        ClosetheResurrection.interactable = true;
    }

    /// <summary>
    /// 关闭统一操作
    /// </summary>
    private IEnumerator CloseforGold()
    {
        ScriptStaticClass.SnakeGameType = GameType.Over;
        // Pausing the looping pulse first leaves the shrink tween as the only one driving the
        // button's scale.
        WatchVideoCometolife.transform.DOPause();
        WatchVideoCometolife.transform.DOScale(Vector3.zero, 0.5f);
        ClosetheResurrection.transform.DOScale(Vector3.zero, 0.5f);
        HandText.transform.DOScale(Vector3.zero, 0.5f);
        yield return new WaitForSeconds(1f);
        SnakeOver.SetActive(false);
        GameOver.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // Only the classic and timing scenes keep a best score. Any other scene skips both
        // branches and leaves MaxScore as it was.
        if (PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN)
        {
            if (PlayerPrefs.GetInt(CLASSMAINSCORE) < ScriptStaticClass.SCORE)
            {
                PlayerPrefs.SetInt(CLASSMAINSCORE, ScriptStaticClass.SCORE);
                NewScoreAnim();
            }
            MaxScore.text = "最高记录" + PlayerPrefs.GetInt(CLASSMAINSCORE) + "分";
        }
        else if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
        {
            if (PlayerPrefs.GetInt(TIMINGMAINSCORE) < ScriptStaticClass.SCORE)
            {
                PlayerPrefs.SetInt(TIMINGMAINSCORE, ScriptStaticClass.SCORE);
                NewScoreAnim();
            }
            MaxScore.text = "最高记录" + PlayerPrefs.GetInt(TIMINGMAINSCORE) + "分";
        }
        // Runs even without a new record, and sends the stored best rather than this round's
        // score.
        StartCoroutine(SubmitScore());
    }

    /// <summary>
    /// 绑定触发事件
    /// </summary>
    private void ButtonClickClose()
    {
        WatchVideoCometolife.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            ClickOnTheButtonScale(WatchVideoCometolife, () =>
            {
                // Plays the ad, then unloads it and loads another for the next use. The pending
                // video is tagged as a revive.
                MyDelegate.AdvertDelegatePlay();
                MyDelegate.AdvertDelegateUnload();
                MyDelegate.AdvertDelegateLoad();
                ScriptStaticClass.mVideoType = VideoType.ResurrectionVideo;
            });
        });
        ClosetheResurrection.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            StartCoroutine(CloseforGold());
        });
        GetGoldConins.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            ClickOnTheButtonScale(GetGoldConins, () =>
            {
                StartCoroutine(GetGold());
            });
        });
        Flaunt.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            ClickOnTheButtonScale(Flaunt, () =>
            {
                OverShareUI.SetActive(true);
                // Snaps the share panel's inner child 1200 units down instantly, then slides it
                // back to 0 over 0.8 s.
                OverShareUI.transform.GetChild(0).GetChild(0).DOLocalMoveY(-1200, 0);
                OverShareUI.transform.GetChild(0).GetChild(0).DOLocalMoveY(0, 0.8f);
            });
        });
        WatchVideoRective.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            ClickOnTheButtonScale(WatchVideoRective, () =>
            {
                // The type is set before playing, so the video handler can tell a double-gold view
                // from a revive.
                ScriptStaticClass.mVideoType = VideoType.DoubieGoldVideo;
                MyDelegate.AdvertDelegatePlay();
            });
        });
    }

    /// <summary>
    /// 成绩提交
    /// </summary>
    /// <returns></returns>
    private IEnumerator SubmitScore()
    {
        using UnityWebRequest web = UnityWebRequest.Get("https://api.gamescores.example/v1/score");
        // The GET body is not read. Success of this request only gates whether the POST is sent.
        yield return web.SendWebRequest();
        if (!(web.isNetworkError || web.isHttpError))
        {
            HttpClient client = new HttpClient();
            Dictionary<string, string> _Data = new Dictionary<string, string>();
            _Data.Add("AccessToken", PlayerPrefs.GetString("Token"));
            // Mode is 0 in the classic scene and 1 in any other scene. Score is that mode's stored
            // best, and Total sums both bests.
            _Data.Add("Mode", PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN ? "0" : "1");
            _Data.Add("Score", PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN ? PlayerPrefs.GetInt(CLASSMAINSCORE).ToString() : PlayerPrefs.GetInt(TIMINGMAINSCORE).ToString());
            _Data.Add("Total", (PlayerPrefs.GetInt(CLASSMAINSCORE) + PlayerPrefs.GetInt(TIMINGMAINSCORE)).ToString());
            IHttpContent content = new FormUrlEncodedContent(_Data);
            //表单的四项也作为请求头发送
            foreach (KeyValuePair<string, string> field in _Data)
            {
                client.Headers.Add(field.Key, field.Value);
            }
            // The completion callback is empty, so the response is not used.
            client.Post(new Uri("https://api.gamescores.example/v1/score"), content, HttpCompletionOption.AllResponseContent, (r) =>
            {
            }, null);
        }
    }

    /// <summary>
    /// 领取金币
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetGold()
    {
        GetGoldConins.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.05f);
        yield return new WaitForSeconds(0.05f);
        GetGoldConins.transform.DOScale(new Vector3(1, 1, 1), 0.05f);
        // Slides the results panel up out of view over 0.5 s. The 0.6 s wait lets it finish before
        // the scene changes.
        gameOverBackgtound.transform.DOLocalMoveY(1500, 0.5f);
        // The static payout and the PlayerPrefs flag both outlive the scene load below.
        ScriptStaticClass.GoldCoins = ScriptStaticClass.SCORE / 2 + 10;
        PlayerPrefs.SetInt(GoldMove, 1);
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene(SCENESAMPLESCENE);
    }

    /// <summary>
    /// 新纪录动画
    /// </summary>
    private void NewScoreAnim()
    {
        MyDelegate.AudioStart(NEWRECORD);
        // Snaps the badge to 3x and fully opaque, shrinks it to 0.7 over 0.3 s, holds for 0.1 s,
        // then settles at 1x over 0.3 s.
        DOTween.Sequence().Append(NewScoreImage.transform.DOScale(new Vector3(3, 3, 3), 0))
            .Append(NewScoreImage.GetComponent<Image>().DOFade(1, 0))
            .Append(NewScoreImage.transform.DOScale(new Vector3(0.7f, 0.7f, 2), 0.3f))
            .AppendInterval(0.1f)
            .Append(NewScoreImage.transform.DOScale(new Vector3(1, 1, 1), 0.3f));
    }
    private void OnDestroy()
    {
        SnakeOver.SetActive(false);
        GameOver.SetActive(false);
    }
}
