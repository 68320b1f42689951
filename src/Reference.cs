/*
 * Abstract base for gameplay scripts that holds shared scene names, object tags and PlayerPrefs
 * keys, along with static UI helpers and some instance utilities. Subclasses compare collision
 * tags and read saved values through these constants, so changing a value must match the tags set
 * on objects and the keys already saved. The helpers create self-destroying popups from Resources,
 * format numbers, shorten names, reset daily counters, save an image to the gallery, and animate a
 * button press before running an action.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public abstract class Reference : BaseClass
{
    #region 场景索引
    protected const string SCENESAMPLESCENE = "SampleScene";//绝地求生
    protected const string CLASSSCENEMAIN = "ClassMain";//经典模式
    protected const string TIMINGSCENEMAIN = "TimingMain";//限时模式
    protected const string SCENEGAMEOVER = "GameOver";
    #endregion
    #region 场景获取当前索引
    /// <summary>
    /// PlayerPrefs key that holds the current scene name; PropController compares it with the scene
    /// constants above.
    /// </summary>
    protected const string SCENE = "Scene";
    #endregion
    #region 方块

    #region 方块类型
    /// <summary>
    /// Tag strings that HitBoxBehavior and PropController compare against collision.transform.tag.
    /// </summary>
    protected const string BOX = "Box";//金币方块
    protected const string SIMPLEBOX = "SimpleBox";//简单方块
    protected const string PROP = "Prop";//道具
    protected const string FOOD = "Food";//食物

    protected const string BAR = "Bar";//障碍物
    protected const string DEAD = "Dead";//死亡
    protected const string AdvertisingBrick = "AdvertisingBrick";//广告砖块

    protected const string TIMINGOOD = "TimingGood";//正面方块
    #endregion
    #endregion
    #region 按钮
    protected const string CLICKBTN = "ClickBtn";
    protected const string RESUR = "Resur";
    protected const string POPUPWINDOW = "PopupWindow";
    protected const string BUYWIN = "BuyWin";
    protected const string NEWRECORD = "NewRecord";
    #endregion
    #region 炸弹爆炸
    protected const string BoomBox = "BoomBox";
    #endregion
    #region 音效
    //音效暂停或者播放
    protected const string AudGamePause = "AudGamePause";
    #endregion
    #region 背景
    protected const string BackName = "NumberofBackGroundVideo";//网络获取背景
    #endregion
    protected const string SNAKE = "Snake";//蛇
    protected const string SNAKEMANAGER = "SnakeManager";//蛇的管理器
    protected const string GAMECONTROLLER = "GameController";//游戏控制器
    protected const string EQUIPCONTROLLER = "EquipController";//道具控制器
    protected const string SIDES = "Sides";//边框墙壁
    protected const string CLASSMAINSCORE = "ClassMainScore";//经典模式得分
    protected const string TIMINGMAINSCORE = "TimingMainScore";//最高分限时
    #region 金币

    protected const string GOLD = "Gold";
    protected const string GoldMove = "GoldMove";//飞金币
    protected const string ITEMCNT = "ItemCnt"; //ItemCnt金币数
    #endregion
    /// <summary>
    /// PlayerPrefs reads and writes use the string value, not the constant's name, so changing it
    /// would lose totals already saved.
    /// </summary>
    protected const string CumulativeScore = "CumualativeScore"; //累计爱的托举
    protected const string TIMEDAY = "TimeDay"; //时间天
    protected const string WEEKS = "Weeks"; //周数
    #region 声音开关ON OFF
    protected const string AudioCon = "AudioCon";
    #endregion

    #region 常量字符串参数
    #region 网络请求字段
    protected const string urlBase = "https://game-server.example/v1/";
    #endregion

    #region 保存本地每日首次战胜归零
    protected const string WatchVideo = "WatchVideo"; //观看奖励视频
    protected const string ShareGold = "ShareGold"; //分享金币
    protected const string JsonRanking = "JsonRanking"; //每天的排名
    protected const string TenGamesofTheDay = "TenGamesofTheDay"; //今天玩游戏10局
    protected const string ThirteeninningPerDay = "ThirteeninningPerDay"; //今天玩游戏13局
    protected const string AbsCount = "AbsCount"; //排名需多少m/s
    #endregion
    #endregion

    #region Windows
    /// <summary>
    /// 提示窗
    /// </summary>
    /// <param name="_string"></param>
    public static void Windows(string _string, float Duration)
    {
        // GetComponentInChildren checks the object itself first, so the offsets below are set on
        // the popup's root RectTransform.
        var ItemImage = Instantiate(Resources.Load<RectTransform>("Windows/Windows"));
        ItemImage.SetParent(null);
        ItemImage.GetComponentInChildren<RectTransform>().offsetMax = Vector2.zero;
        ItemImage.GetComponentInChildren<RectTransform>().offsetMin = Vector2.zero;
        // The message goes into the first Text under the first child's first child.
        ItemImage.GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = _string;
        // The popup removes itself after Duration seconds, and clicking its button closes it
        // sooner.
        Destroy(ItemImage.gameObject, Duration);
        ItemImage.GetComponentInChildren<Button>().onClick.AddListener(()=> { Destroy(ItemImage.gameObject); });
    }
    #endregion
    #region HintQuit
    /// <summary>
    /// 跳转引导页
    /// </summary>
    public static void HintQuit(float Duration)
    {
        // This follows the same pattern as Windows but sets no text.
        var ItemImage = Instantiate(Resources.Load<RectTransform>("Windows/Hint"));
        ItemImage.GetComponentInChildren<RectTransform>().offsetMax = Vector2.zero;
        ItemImage.GetComponentInChildren<RectTransform>().offsetMin = Vector2.zero;
        Destroy(ItemImage.gameObject, Duration);
        ItemImage.GetComponentInChildren<Button>().onClick.AddListener(() => { Destroy(ItemImage.gameObject); });
    }
    #endregion
    #region NumGold
    /// <summary>
    /// 金币变换小数点
    /// </summary>
    /// <param name="_NumGold"></param>
    /// <returns></returns>
    public static string NumGold(float _NumGold)
    {
        string _Num = "";
        if (_NumGold >= 1000000)
        {
            // Rounding happens in tenths: 1,234,567 becomes 12.3 after dividing by 100000, rounds
            // to 12 and shows as 1.2M, while 1540 shows as 1.5K.
            _Num = (Mathf.Round(_NumGold / 100000) / 10) + "M";
        }
        else if (_NumGold >= 1000)
        {
            _Num = (Mathf.Round(_NumGold / 100) / 10) + "K";
        }
        else
        {
            _Num = "" + _NumGold;
        }
        return _Num;
    }
    #endregion
    #region 超过指定长度省略
    public static string NameLength(string _Text,int MaxLength)
    {
        // Longer text is cut to MaxLength characters and gets "..." appended, e.g. "abcdef" with 4
        // becomes "abcd...".
        if (_Text.Length > MaxLength)
        {
            _Text = _Text.Substring(0, MaxLength);
            _Text += "...";
        }
        return _Text;
    }
    #endregion
    #region 每日情况初始化
    /// <summary>
    /// Four daily counters are set to 0; JsonRanking and AbsCount are left as they are.
    /// </summary>
    public void InitDay()
    {
        #region 每日游戏局数
        //每日联网情况初始化
        //观看视频
        PlayerPrefs.SetInt(WatchVideo, 0);
        //每日分享
        PlayerPrefs.SetInt(ShareGold, 0);
        //每日玩10+
        PlayerPrefs.SetInt(TenGamesofTheDay, 0);
        //玩13+
        PlayerPrefs.SetInt(ThirteeninningPerDay, 0);
        #endregion
    }
    #endregion
    #region NativeGalleryTexture2D
    /// <summary>
    /// 保存图片
    /// </summary>
    /// <param name="Name"></param>
    public void NativeGalleryTexture2D(string Name)
    {
        //储存相片
        NativeGallery.SaveImageToGallery(Resources.Load<Texture2D>("UI/" + Name), "GalleryTest", "Image.png"); //save the image onto the device
    }
    #endregion
    #region 按钮 震动放缩效果 ClickOnTheButtonScale
    public void ClickOnTheButtonScale(Button _Button,UnityEngine.Events.UnityAction action)
    {
        // The button shrinks to 0.9 over 0.05 s and returns to 1 over 0.05 s, and the action is
        // inserted at 0.15 s, just after the bounce ends.
        DOTween.Sequence().Append(_Button.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.05f)).Append(_Button.transform.DOScale(new Vector3(1f, 1f, 1f), 0.05f)).InsertCallback(0.15f, () =>
        {
            action();
        });
    }
    #endregion



    #region 定义分享窗口
    /// <summary>
    /// 定义分享文本
    /// </summary>
    protected string SnakeResultText = "箭头不听话-休闲解压新玩法";
    protected string SnakeText = "我邀请你来「箭头不听话」和我一起玩~";
    protected string SnakeTitleUrl = "https://game-server.example/views/share.html";
    protected string SnakeImage = "http://photos.example/share/cover.png";
    protected string ImageUrl = "http://photos.example/share/image.png";
    #endregion
}
