/*
 * Measures how many days have passed since the first recorded date and reports the count as medal
 * progress. GetAbsTime requests a web timestamp and uses it on success, or the device clock on an
 * HTTP or network error. The first run stores the date as year-month-day under TimeAbsSql, and
 * later runs subtract that stored date to get daydiff. After half a second, a zero difference
 * becomes 1 and the value is capped at 60 before HomeMedalPopUpLogic.RecordProgress receives it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ViewingTimes
{
    public MonoBehaviour mono;
    private static ViewingTimes _Instance;
    public static ViewingTimes Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new ViewingTimes();
            }
            return _Instance;
        }
    }
    private const string TimeAbsSql = "TimeAbsSql";
     static DateTime NetStartTime;
    static int daydiff;
    public static IEnumerator GetAbsTime()
    {
        using UnityWebRequest unityWeb = UnityWebRequest.Get("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return unityWeb.SendWebRequest();
        if (unityWeb.isHttpError || unityWeb.isNetworkError)
        {
            if (PlayerPrefs.GetString(TimeAbsSql) == "")
            {
                PlayerPrefs.SetString(TimeAbsSql, DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day);
            }
            else
            {
                DateTime t1 = Convert.ToDateTime(PlayerPrefs.GetString(TimeAbsSql));
                DateTime t2 = Convert.ToDateTime(DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day);
                TimeSpan t3 = t2.Subtract(t1);
                daydiff = t3.Days;
                Debug.Log(daydiff);
            }
        }
        else
        {
            // Takes the first ten characters after the first '=' in the response and parses them
            // as Unix seconds.
            NetStartTime = GetMyTime(unityWeb.downloadHandler.text.Split('=')[1].Substring(0, 10));


            if (PlayerPrefs.GetString(TimeAbsSql) == "")
            {
                PlayerPrefs.SetString(TimeAbsSql, NetStartTime.Year + "-" + NetStartTime.Month + "-" + NetStartTime.Day);
            }
            else
            {

                DateTime t1 = Convert.ToDateTime(PlayerPrefs.GetString(TimeAbsSql));
                DateTime t2 = Convert.ToDateTime(NetStartTime.Year + "-" + NetStartTime.Month + "-" + NetStartTime.Day);
                Debug.Log(t1);
                Debug.Log(t2);
                daydiff = t2.Subtract(t1).Days;
            }

        }
        yield return new WaitForSeconds(0.5f);
        // On a first run daydiff keeps its static value, initially 0, which becomes 1. For
        // example, 10 days reports 10 and 75 days reports 60.
        daydiff = daydiff == 0 ? 1 : daydiff;
        HomeMedalPopUpLogic.RecordProgress(MedalType.SpiritualAdvisorMedal, daydiff < 60 ? daydiff : 60);
    }
    /// <summary>
    /// Adds the seconds to the 1970-01-01 epoch and converts the result to local time;
    /// Convert.ToInt64 throws on non-numeric text.
    /// </summary>
    static DateTime GetMyTime(string timeStamp)
    {

        double longTime = Convert.ToInt64(timeStamp);

        System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        System.DateTime dt = startTime.AddSeconds(longTime).ToLocalTime();
        return dt;
    }
}
