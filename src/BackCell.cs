/*
 * A shop cell for one background. Its button starts an ad that is credited to this background.
 * BackUserMode switches the cell between showing its progress toward three views and showing it as
 * owned. MallBacks fills VideoCount and XmlVideoCount from the XML file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml; //xml
using LitJson;

public class BackCell : Back
{
    public Text RightText;
    public Button Btnskin;
    public Text BtnText;
    [HideInInspector]
    public XmlElement XmlVideoCount;

    public int VideoCount { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        Btnskin.onClick.AddListener(() =>
        {
            AddSkin();
        });
    }
    /// <summary>
    /// 广告cout+1
    /// </summary>
    public void AddSkin()
    {
        // These statics are set before the ad starts, so code that reacts to the ad can read which
        // background and which kind of reward it was.
        MallBacks.BGXmlCountID = ID;
        ScriptStaticClass.mVideoType = VideoType.VideoCount;
        AudioController.Audio.Pause();
        MyDelegate.AdvertDelegatePlay();
        if (Application.platform == RuntimePlatform.Android)
        {
            MyDelegate.AdvertDelegateUnload();
            MyDelegate.AdvertDelegateLoad();
        }
    }
    public void BackUserMode(BackType backType)
    {
        switch(backType) 
        {
            case BackType.DidnotHave:
                Btnskin.gameObject.SetActive(true);
                // Shows the number of views out of three, for example 2/3. MallBacks.XmlRead picks
                // this branch while the count is below 3.
                RightText.text = VideoCount + "/3";

                break;
            case BackType.GotYou:
                Btnskin.gameObject.SetActive(false);
                RightText.text = "<b>已拥有</b>";
                break;

        }
    }
}
