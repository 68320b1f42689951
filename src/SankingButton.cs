/*
 * Runs the ranking panel. It shows the player's cached score and rank at once, then refreshes them
 * from the score service and rebuilds the scrolling list. The ranking JSON is cached in
 * PlayerPrefs under JsonRanking; SendRequestGet writes it, and both UpdateRanking and
 * SendRequestGet read it. Start wires the close and detail buttons and calls UpdateRan, which
 * SampleSceneController also calls whenever it opens this panel.
 */
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using CI.HttpClient;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.EventSystems;

public class SankingButton : Reference
{
    public Button RanBtnOn;             //排行榜按钮
    public Button Return;
    public Button ReturnBtn;            //返回按钮

    /// <summary>
    /// The detail panel slides between anchored y -1200, 0 and 1200.
    /// </summary>
    public GameObject RanInitObj;       //排行榜
    public RectTransform RanInitTran;

    public Text myName;                 //排行榜名字
    public Text myScore;                //最好分数
    public Text mySanking;              //排行名次

    public RectTransform RankingPanel;  //Scroll View
    public RectTransform RankingAnc;    //Content

    void Start()
    {
        Init();
    }

    //初始化
    void Init()
    {
        myName.text = PlayerPrefs.GetString("Name");
        RanInitObj.SetActive(false);

        ReturnBtn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            MyDelegate.AudioStart(CLICKBTN);
        });

        //排行榜
        RanBtnOn.onClick.AddListener(() =>
        {
            // Placed at -1200 before sliding to 0, so it always enters from below.
            RanInitObj.SetActive(true);
            RanInitTran.anchoredPosition = new Vector2(0, -1200);
            RanInitTran.DOAnchorPosY(0, 0.5f);
        });
        Return.onClick.AddListener(() =>
        {
            // Slides up to 1200, and deactivates only after the 0.5 s slide has ended.
            DOTween.Sequence().
                  Append(RanInitTran.DOAnchorPosY(1200, 0.5f)).
                  AppendCallback(delegate ()
                  {
                      RanInitObj.SetActive(false);
                  });
        });
        //更新排行榜
        UpdateRan();
    }

    //更新排行榜
    public void UpdateRan()
    {
        //开始 更新全部的名单
        UpdateRanking();
        // The cached values are applied synchronously first, so the labels are filled while the
        // request runs.
        StartCoroutine(SendRequestGet());
    }

    /// <summary>
    //更新排行榜
    /// </summary>
    /// <returns></returns>
    IEnumerator SendRequestGet()
    {
        using UnityWebRequest unityWeb = UnityWebRequest.Get("https://api.example/v1/score/rank");
        yield return unityWeb.SendWebRequest();
        // On failure the score and rank show 0, the list is not rebuilt, and the cache keeps its
        // earlier content.
        if (unityWeb.isHttpError || unityWeb.isNetworkError)
        {
            Reference.Windows("无网络连接!", 0.6f);
            myScore.text = "0";
            mySanking.text = "0";
            yield break;
        }
        else
        {
            //存储 排行榜的数据
            PlayerPrefs.SetString(JsonRanking, unityWeb.downloadHandler.text);
            //先跟服务器订正 玩家最好的记录
            HttpClient client = new HttpClient();
            Dictionary<string, string> parames = new Dictionary<string, string>();
            parames.Add("code", "0");
            parames.Add("res", "");
            IHttpContent content = new FormUrlEncodedContent(parames);
            client.Headers.Add("AccessToken", PlayerPrefs.GetString("Token"));
            bool Corrected = false;
            // The POST sends the token with a fixed form (code 0, empty res). The ranking is
            // fetched again only after the POST answers, so the list reflects the corrected
            // record.
            client.Post(new Uri("https://api.example/v1/score/"), content, HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage response)
                {
                    client.Get(new Uri("https://api.example/v1/score/rank"), HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage respond)
                    {
                        string JsonValue = respond.ReadAsString();

                        PlayerPrefs.SetString(JsonRanking, JsonValue);
                        Corrected = true;
                    });
                }, null);
            //订正后的排行榜到了再解析
            while (!Corrected) yield return null;

            //Json解析
            JsonData data = JsonMapper.ToObject(PlayerPrefs.GetString(JsonRanking));
            myScore.text = NameLength((data["res"]["MyScore"]).ToString(), 9);
            // MyRank is zero-based in the JSON, so a MyRank of 0 is shown as 1; the cast expects
            // an integer value.
            mySanking.text = NameLength(((int)(data["res"]["MyRank"]) + 1).ToString(), 9);
            //等待玩家最大记录
            yield return new WaitForEndOfFrame();
            // Runs after the end-of-frame wait, once the labels are set.
            RankingAnchors();
        }
    }

    /// <summary>
    /// 刷新排行榜信息
    /// </summary>
    public void RankingAnchors()
    {
        //获取一天 ScrollView
        RankingAnc.sizeDelta = new Vector2(RankingPanel.rect.width, RankingPanel.rect.height);
        // The content is sized to the scroll view's current rect before LoopListExample.OnLoad
        // builds the list.
        RankingPanel.GetComponent<LoopListExample>().OnLoad();
    }

    /// <summary>
    /// 通过JSON存储排行
    /// </summary>
    void UpdateRanking()
    {
        // With no cached ranking, the labels keep whatever they showed before.
        if (PlayerPrefs.GetString(JsonRanking) != "")
        {
            //Json解析
            JsonData data = JsonMapper.ToObject(PlayerPrefs.GetString(JsonRanking));
            myScore.text = NameLength((data["res"]["MyScore"]).ToString(), 9);
            mySanking.text = NameLength(((int)(data["res"]["MyRank"]) + 1).ToString(), 9);
        }
    }
}
