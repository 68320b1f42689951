/*
 * Controls the shop panel, which has two tabs, skins and backgrounds. BtnBackGround switches
 * between them, restyles both tab buttons and then runs an action passed in by the caller. A
 * bobbing hint bubble sits next to the backgrounds tab until the player first opens that tab; the
 * PlayerPrefs key held in DiaLogBoxPre records that visit. The gold label is refreshed every frame
 * from PlayerPrefs.
 */
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CI.HttpClient;
using System;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

public class SkinButton : Reference
{
    string DiaLogBoxPre = "DiaLogBoxPre";
    RectTransform DiaLogRect;
    /// <summary>
    /// Text color of the inactive tab. The active tab gets white text and an untinted image, while
    /// the inactive one gets a clear image.
    /// </summary>
    Color mColor = new Color(37 / 255f, 222 / 255f, 227 / 255f, 1);

    public Button ReturnMain;   //返回主页
    public Text money;          //玩家金币

    public GameObject SkinObj;  //衣服皮肤
    public Button BtnSkin;

    public GameObject BackObj; //背景
    public Button BtnBack;

    public GameObject DiaLogBox;    //提醒窗口

    void Start()
    {
        Init();
    }

    void Init()
    {
        BtnSkin.onClick.AddListener(() =>
        {
            BtnBackGround(SkinBackType.Skin, () => { GetComponent<MallSkins>().OnLoadSkin(); });
        });

        BtnBack.onClick.AddListener(() =>
        {
            BtnBackGround(SkinBackType.Back, () => { GetComponent<MallBacks>().OnloadBack(); });
        });

        ReturnMain.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            //背景恢复
            BtnBackGround(SkinBackType.Skin, () => { });
            gameObject.SetActive(false);
        });

        DiaLogRectPrefab();
    }

    //生成Rect
    void DiaLogRectPrefab()
    {
        // An empty value means backgrounds were never opened, so the bubble is created. The Back
        // branch checks the same key before touching DiaLogRect, which is only assigned here.
        if (PlayerPrefs.GetString(DiaLogBoxPre) == "")
        {
            DiaLogRect = Instantiate(DiaLogBox).GetComponent<RectTransform>();
            DiaLogRect.SetParent(BtnBack.transform.parent);
            DiaLogRect.anchoredPosition3D = new Vector3(75, -100, 0);
            DiaLogRect.localScale = Vector3.one;
            // Bobs between y -100 and -73 forever on a linear yoyo loop.
            DiaLogRect.DOAnchorPos3DY(-73, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }
    void Update()
    {
        money.text = NumGold(PlayerPrefs.GetInt(GOLD));
    }

    /// <summary>
    /// 皮肤和背景按键的切换
    /// </summary>
    /// <param name="BackType">皮肤和背景的切换</param>
    public void BtnBackGround(SkinBackType BackType, UnityAction action)
    {
        switch (BackType)
        {
            case SkinBackType.Skin:
                SkinObj.SetActive(true);        //皮肤
                // The skin list is loaded here; action() then runs whatever extra step the caller
                // passed.
                GetComponent<MallSkins>().OnLoadSkin();

                BtnSkin.GetComponent<Image>().color = Color.white;
                BtnSkin.GetComponentInChildren<Text>().color = Color.white;
                BtnSkin.GetComponentInChildren<Text>().fontStyle = FontStyle.Bold;

                BtnBack.GetComponent<Image>().color = Color.clear;
                BtnBack.GetComponentInChildren<Text>().color = mColor;
                //皮肤切换到背景 两个都改字体为normal
                BtnBack.GetComponentInChildren<Text>().fontStyle = FontStyle.Normal;

                BackObj.SetActive(false);//背景
                action();
                break;
            case SkinBackType.Back:
                // On the first opening of backgrounds, the bubble fades out over 0.5 s and is
                // destroyed when the fade ends. The stored flag keeps DiaLogRectPrefab from
                // creating it again.
                if (PlayerPrefs.GetString(DiaLogBoxPre) == "")
                {
                    DiaLogRect.GetComponent<Image>().DOFade(0, 0.5f);
                    DiaLogRect.GetComponentInChildren<Text>().DOFade(0, 0.5f);
                    Destroy(DiaLogRect.gameObject, 0.5f);
                    //设置playerpre
                    PlayerPrefs.SetString(DiaLogBoxPre, TheFirTimeGame.False.ToString());
                }

                BackObj.SetActive(true);
                BtnBack.GetComponent<Image>().color = Color.white;
                BtnBack.GetComponentInChildren<Text>().color = Color.white;
                BtnBack.GetComponentInChildren<Text>().fontStyle = FontStyle.Bold;

                BtnSkin.GetComponent<Image>().color = Color.clear;
                BtnSkin.GetComponentInChildren<Text>().color = mColor;
                BtnSkin.GetComponentInChildren<Text>().fontStyle = FontStyle.Normal;

                SkinObj.SetActive(false);

                action();
                break;
            default:
                break;
        }
    }

}
