/*
 * At start, fetches the best scores from the score server and shows them in the classic and timed
 * labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;
using UnityEngine.Networking;


/// <summary>
/// 显示服务器最高分的脚本
/// </summary>
public class MaxScore : Reference
{
    public Text classMainScore;
    
    public Text TimingMainScore;
    void Start()
    {
       StartCoroutine(SendRequestMaxScoreGet());
    }
    
    /// <summary>
    /// 请求数据的Get方法
    /// </summary>
    /// <returns></returns>
    private IEnumerator SendRequestMaxScoreGet()
    {
        Uri PathUrl = new Uri("https://scores.example/v1/score");
        using UnityWebRequest uwr = UnityWebRequest.Get(PathUrl);
        yield return uwr.SendWebRequest();
        if (uwr.isHttpError || uwr.isNetworkError)
        {
            // Any HTTP or network failure shows 0 in both labels.
            classMainScore.text = "0";
            TimingMainScore.text = "0";
        }
        else
        {
            JsonData jd = JsonMapper.ToObject(uwr.downloadHandler.text);
            // Both scores are read from the res object in the response body.
            classMainScore.text = jd["res"]["NormalModeScore"].ToString();
            TimingMainScore.text = jd["res"]["TimeAttackModeScore"].ToString();
            UnityEngine.Debug.Log("请求成功!");
        }

    }


}
