/*
 * Drives one skin entry in the shop. Its button buys, unlocks or equips the skin, and its labels
 * show the price, the progress or the owned state. A gold purchase or an ad view feeds VideoSkin,
 * which counts progress toward TaskCount, shows a reveal panel on unlock and equips the skin.
 * State changes go through UpdateSkin and are saved with Skin.UpdateXml over the whole MallSkins
 * cell array. The xmlElement fields are filled only when Skin builds a new file.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Xml;
public class SkinCell : Reference
{
    #region 夢
    public int TaskCount { get; set; }
    public int GameCount { get; set; }
    public int ID { get; set; }
    public XmlElement xmlElementID;
    public XmlElement xmlElementCondition;
    public XmlElement xmlElementTaskCount;
    public XmlElement xmlElementGameCount;
    public PurchaseSkin PurChaseSkin;
    [Header("皮肤的价格")]
    public int mPrice;
    [Header("当前皮肤")]
    public Sprite mImage;
    /// <summary>
    /// Price wraps the inspector-set mPrice, and ImageSprite wraps mImage in the same way.
    /// </summary>
    public int Price
    {
        get
        {
            return mPrice;
        }

        set
        {
            mPrice = value;
        }
    }
    public Sprite ImageSprite
    {
        get
        {
            return mImage;
        }

        set
        {
            mImage = value;
        }
    }
    public SkinType mSkinType { get; set; }
    public Text RightText;//任务
    public Button Btnskin;
    public Text BtnText;
    public GameObject _GoldSprite;
    public RectTransform _RectTransform;
    void Start()
    {
        Btnskin.onClick.AddListener(OnClickOntheSkin);
    }
    /// <summary>
    /// 点击使用皮肤
    /// </summary>
    public void OnClickOntheSkin()
    {
        switch (mSkinType)
        {
            case SkinType.DidnotHave:
                {
                    AddSkin();
                }
                break;
            case SkinType.GotYou:
                {
                    // The current InUse cell is demoted first and this one promoted second, which
                    // leaves one skin in use before the state is saved.
                    MallSkins.Instance.UpdateSkin();
                    UpdateSkin(SkinType.InUse);
                    new Skin().UpdateXml(MallSkins.Instance.SkinMallCell);
                    Windows("已使用",0.6f);
                    MyDelegate.AudioStart(POPUPWINDOW);
                }
                break;
            // Tapping the skin already in use does nothing.
            case SkinType.InUse:
                {

                }
                break;
        }
    }
    /// <summary>
    /// 购买皮肤
    /// </summary>
    public void AddSkin()
    {
        switch (PurChaseSkin)
        {
            case PurchaseSkin.Gold:
                {
                    // Gold is checked and deducted here, and VideoSkin then records the purchase.
                    // For example, 120 gold and a price of 100 leave 20.
                    if (PlayerPrefs.GetInt(GOLD) >= Price)
                    {
                        PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) - Price);
                        VideoSkin();
                    }
                    else
                    {
                        Windows("金币不足",0.6f);
                    }
                    break;
                }
            case PurchaseSkin.Video:
                {
                    // Unlike the gold path, this path grants nothing directly; it stores VideoSkin
                    // in MyDelegate, pauses the music and starts an ad.
                    MyDelegate.VideoSkin = VideoSkin;
                    AudioController.Audio.Pause();
                    MyDelegate.AdvertDelegatePlay();
                    // On Android the ad is unloaded and a new one is loaded right after play is
                    // requested.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        MyDelegate.AdvertDelegateUnload();
                        MyDelegate.AdvertDelegateLoad();
                    }
                    ScriptStaticClass.mVideoType = VideoType.Skin;
                }
                break;
        }
    }
    /// <summary>
    /// 购买的皮肤
    /// </summary>
    public void VideoSkin()
    {
        Skin mSkin = new Skin();
        // Each purchase adds one play. For example, with TaskCount 3 the count goes 1, 2, 3, and
        // only the third unlocks the skin.
        GameCount++;
        if (GameCount >= TaskCount)
        {
            RectTransform mRect = Instantiate(_RectTransform);
            //设置异画
            if (ID >= 7)
            {
                mRect.GetComponentInChildren<Skineffect>()._Image.GetComponent<Animator>().enabled = true;
                mRect.GetComponentInChildren<Skineffect>()._Image.GetComponent<Animator>().runtimeAnimatorController = mRect.GetComponentInChildren<Skineffect>().controller[ID - 7];
            }
            else
            {
                mRect.GetComponentInChildren<Skineffect>()._Image.GetComponent<Animator>().enabled = false;
                mRect.GetComponentInChildren<Skineffect>()._Image.GetComponent<Image>().sprite = ImageSprite;
            }
            MallSkins.Instance.UpdateSkin();
            UpdateSkin(SkinType.InUse);
            MyDelegate.AudioStart(BUYWIN);
        }
        // The cells are saved whether or not the skin unlocked, so partial progress persists.
        mSkin.UpdateXml(MallSkins.Instance.SkinMallCell);
        
    }
    /// <summary>
    /// 跟新现实的皮肤
    /// </summary>
    /// <param name="SkinType"></param>
    public void UpdateSkin(SkinType SkinType)
    {
        switch (SkinType)
        {
            case SkinType.DidnotHave:
                {
                    // Cells with ID 10 or more show progress out of three, such as 1/3, which
                    // matches their task count of three; other cells show the price.
                    if (ID >= 10)
                    {
                        _GoldSprite.SetActive(true);
                        BtnText.text = "     3次获得";
                        RightText.text = string.Format("{0}/3", GameCount);
                        mSkinType = SkinType.DidnotHave;
                    }
                    else
                    {
                        _GoldSprite.SetActive(true);
                        BtnText.text = "     " + Price;
                        RightText.text = "";
                        mSkinType = SkinType.DidnotHave;
                    }
                }
                break;
            case SkinType.GotYou:
                {
                    _GoldSprite.SetActive(false);
                    BtnText.text = "使用";
                    RightText.text = "<b>已拥有</b>";
                    mSkinType = SkinType.GotYou;
                }
                break;
            case SkinType.InUse:
                {
                    _GoldSprite.SetActive(false);
                    BtnText.text = "使用中";
                    RightText.text = "<b>已拥有</b>";
                    mSkinType = SkinType.InUse;
                }
                break;
        }
    }
    #endregion
}
