using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using cn.sharesdk.unity3d;
using LitJson;

public class ShareUIControl : Reference
{
    //分享唤醒
    ShareSDK ssdk;
    public Button ReturnBtn;
    public Button WrchatBtn;
    public Button WrChatMomentsBtn;
    public Button QQBtn;
    public Button QQZoneBtn;
    public Button SinaMicroblogBtn;
    // Use this for initialization
    void Start()
    {
        ssdk = gameObject.GetComponent<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        ReturnBtn.onClick.AddListener(QuitStart);
        WrchatBtn.onClick.AddListener(Wechat);
        WrChatMomentsBtn.onClick.AddListener(WrChatMoments);
        QQBtn.onClick.AddListener(QQ);
        QQZoneBtn.onClick.AddListener(QQZone);
        SinaMicroblogBtn.onClick.AddListener(SinaMicroblog);
    }
    //退出界面
    public void QuitStart()
    {
        Sequence Sla = DOTween.Sequence();
        Sla.Append(this.transform.GetChild(0).GetChild(0).DOLocalMoveY(1200, 0.5f)).InsertCallback(0.6f, () =>
       {
           this.gameObject.SetActive(false);
       });
    }
    /// <summary>
    /// 分享到微博
    /// </summary>
    public void SinaMicroblog()
    {

        ShareContent Content = new ShareContent();
        if (ScriptStaticClass.SceneType == SceneTypes.Sample)
            Content.SetText(SnakeText + SnakeTitleUrl);
        else
            Content.SetText(SnakeRuleText() + SnakeTitleUrl);
        Content.SetImageUrl(SnakeImage);
        Content.SetShareType(2);
        ssdk.ShareContent(PlatformType.SinaWeibo, Content);
    }
    /// <summary>
    /// 分享到微信
    /// </summary>
    public void Wechat()
    {
        ShareContent Content = new ShareContent();
        if (ScriptStaticClass.SceneType == SceneTypes.Sample)
            Content.SetTitle(SnakeText);
        else
            Content.SetTitle(SnakeRuleText());
        Content.SetText(SnakeResultText);
        Content.SetImageUrl(ImageUrl);
        Content.SetUrl(SnakeTitleUrl);
        Content.SetShareType(4);
        ssdk.ShareContent(PlatformType.WeChat, Content);
    }
    /// <summary>
    /// 分享到微信朋友圈
    /// </summary>
    public void WrChatMoments()
    {
        ShareContent Content = new ShareContent();
        if (ScriptStaticClass.SceneType == SceneTypes.Sample)
            Content.SetTitle(SnakeText);
        else
            Content.SetTitle(SnakeRuleText());
        Content.SetText(SnakeResultText);
        Content.SetImageUrl(ImageUrl);
        Content.SetUrl(SnakeTitleUrl);
        Content.SetShareType(4);
        ssdk.ShareContent(PlatformType.WeChatMoments, Content);
    }
    /// <summary>
    /// 分享到QQ好友
    /// </summary>
    public void QQ()
    {
        ShareContent Content = new ShareContent();
        Content.SetText(SnakeResultText);
        Content.SetImageUrl(ImageUrl);
        if (ScriptStaticClass.SceneType == SceneTypes.Sample)
            Content.SetTitle(SnakeText);
        else
            Content.SetTitle(SnakeRuleText());
        Content.SetTitleUrl(SnakeTitleUrl);
        Content.SetShareType(4);
        ssdk.ShareContent(PlatformType.QQ, Content);
    }
    /// <summary>
    /// 分享到QQ空间
    /// </summary>
    public void QQZone()
    {
        ShareContent Content = new ShareContent();
        Content.SetText(SnakeResultText);
        Content.SetImageUrl(ImageUrl);
        if (ScriptStaticClass.SceneType == SceneTypes.Sample)
            Content.SetTitle(SnakeText);
        else
            Content.SetTitle(SnakeRuleText());
        Content.SetTitleUrl(SnakeTitleUrl);
        Content.SetShareType(4);
        ssdk.ShareContent(PlatformType.QZone, Content);
    }

    #region 夢
    private string SnakeRuleText()
    {
        int MainScore;
        string Text = "";
        if (PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN)
        {
            MainScore = PlayerPrefs.GetInt(CLASSMAINSCORE);
            Text = string.Format("我在「箭头不听话」最高记录已达{0}分快来超越我吧！", MainScore);
        }
        else if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
        {
            MainScore = PlayerPrefs.GetInt(TIMINGMAINSCORE);
            Text = string.Format("我在「箭头不听话」最高记录已达{0}分快来超越我吧！", MainScore);
        }
        return Text;
    }
    /// <summary>
    /// 回调句柄
    /// </summary>
    /// <param name="reqID">请求标识</param>
    /// <param name="state">状态</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">返回数据</param>
    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            ShareSuccess();
            print("share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
#if UNITY_IPHONE
            print("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);
#elif UNITY_ANDROID
            print("fail! throwable stack = " + result["stack"] +
                    "; error msg = " + result["msg"]);
#endif
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// 分享成功
    /// </summary>
    private void ShareSuccess()
    {
        PlayerPrefs.SetInt(ShareGold, PlayerPrefs.GetInt(ShareGold) + 1);
        PlayerPrefs.SetInt("ShareMedal", PlayerPrefs.GetInt("ShareMedal") + 1);
        HomeMedalPopUpLogic.RecordProgress(MedalType.DistinguishedDiplomatMedal,
            PlayerPrefs.GetInt("ShareMedal") < 50 ? PlayerPrefs.GetInt("ShareMedal") : 50);

        if (PlayerPrefs.GetInt(ShareGold) <= 3)
        {
            DOTween.Sequence().AppendCallback(() =>
            {
                Windows("加50金币", 0.6f);
                MyDelegate.AudioStart(POPUPWINDOW);
            }).InsertCallback(0.6f, () =>
            {
                if (ScriptStaticClass.SamShareGoldMove)
                {
                    MyDelegate.GoldMove();
                }
            }).InsertCallback(1.8f, () =>
            {
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 50);
            });
        }
        else
        {
            Windows("分享成功", 0.6f);
            MyDelegate.AudioStart(POPUPWINDOW);
        }
    }
    #endregion

}
