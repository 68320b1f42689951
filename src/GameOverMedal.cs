/*
 * Updates the play-count and play-span medals each time this component starts. Init increments a
 * persisted round counter and reports it, capped, to two medals. GetTime reads the current time
 * from a network time service, falling back to the device clock. On the first call it stores the
 * date; on later calls it reports the day span since that stored date to two more medals. A
 * half-second coroutine reports the first-experience medal separately.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class GameOverMedal : Reference
{
    private System.DateTime NetstartTime;
    private int daydiff;
    private string SceneCount = "SceneCount";
    private string TimeMySql = "TimeMySql";

    private void Start()
    {
        Init();
        StartCoroutine("DelayTime");
    }

    private void Init()
    {
        // An unset key reads as 0, so both branches end at the old count plus one.
        if (PlayerPrefs.GetInt(SceneCount) == 0)
        {
            PlayerPrefs.SetInt(SceneCount, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SceneCount, PlayerPrefs.GetInt(SceneCount) + 1);
        }
        // Caps the count per medal. For example, 150 rounds records 100 here and 150 below.
        HomeMedalPopUpLogic.RecordProgress(MedalType.NeverStopMedal, PlayerPrefs.GetInt(SceneCount) >= 100 ? 100 : PlayerPrefs.GetInt(SceneCount));
        HomeMedalPopUpLogic.RecordProgress(MedalType.CombatVeteranMedal, PlayerPrefs.GetInt(SceneCount) >= 200 ? 200 : PlayerPrefs.GetInt(SceneCount));
        StartCoroutine(GetTime());
    }

    private IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(0.5f);
        HomeMedalPopUpLogic.RecordProgress(MedalType.FirstExperienceMedal);
    }

    private void OnDestroy()
    {
        // Stopping by name matches the coroutine that was started by name in Start.
        StopCoroutine("DelayTime");
    }

    /// <summary>
    /// 是否持之以恒
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetTime()
    {
        using UnityWebRequest unityWeb = UnityWebRequest.Get("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return unityWeb.SendWebRequest();
        if (unityWeb.isNetworkError || unityWeb.isHttpError)
        {
            if (PlayerPrefs.GetString(TimeMySql) == "")
            {
                // Stored as year-month-day without zero padding. Both branches later parse it back
                // with Convert.ToDateTime.
                PlayerPrefs.SetString(TimeMySql, System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day);
            }
            else
            {
                DateTime timeStart = Convert.ToDateTime(PlayerPrefs.GetString(TimeMySql));
                DateTime timeEnd = Convert.ToDateTime(System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day);
                TimeSpan ts = timeEnd.Subtract(timeStart);
                daydiff = ts.Days;
                Debug.Log(daydiff);
            }
        }
        else
        {
            // Takes the first 10 characters after the first '=' in the response as a Unix
            // timestamp in seconds.
            string result = unityWeb.downloadHandler.text.Split('=')[1].Substring(0, 10);
            NetstartTime = GetMyTime(result);
            if (PlayerPrefs.GetString(TimeMySql) == "")
            {
                PlayerPrefs.SetString(TimeMySql, NetstartTime.Year + "-" + NetstartTime.Month + "-" + NetstartTime.Day);
            }
            else
            {
                DateTime timeStart = Convert.ToDateTime(PlayerPrefs.GetString(TimeMySql));
                DateTime timeEnd = Convert.ToDateTime(NetstartTime.Year + "-" + NetstartTime.Month + "-" + NetstartTime.Day);
                Debug.Log(timeStart);
                Debug.Log(timeEnd);
                TimeSpan ts = timeEnd.Subtract(timeStart);
                daydiff = ts.Days;
            }
        }
        yield return new WaitForSeconds(0.5f);
        // A span of 0 days, including the first run, counts as 1. For example, 60 days reports 50
        // to the first medal and 60 to the second.
        daydiff = daydiff == 0 ? 1 : daydiff;
        HomeMedalPopUpLogic.RecordProgress(MedalType.MedalOfConstancy, daydiff < 50 ? daydiff : 50);
        HomeMedalPopUpLogic.RecordProgress(MedalType.TheCrazyForrestMedal, daydiff < 100 ? daydiff : 100);
        Debug.Log(daydiff);
    }

    /// <summary>
    /// 获取网络时间戳
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public DateTime GetMyTime(string timeStamp)
    {
        double mills = Convert.ToInt64(timeStamp);
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Counts whole seconds from the Unix epoch in UTC, then converts the result to the
        // device's local time.
        var resultTime = startTime.AddSeconds(mills).ToLocalTime();
        return resultTime;
    }
}
