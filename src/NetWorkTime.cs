/*
 * Works out today's date from a network timestamp, falling back to the device clock on failure,
 * and uses it for two stored resets. On the first start on a Monday after a non-Monday run, it
 * zeroes both stored main scores. When the stored yyyyMMdd day differs from today, it stores the
 * new day and calls InitDay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class NetWorkTime : Reference
{
    /// <summary>
    /// IsTrue is 0, matching the Monday result of Week, and IsFalse is 1.
    /// </summary>
    private enum WeekType { IsTrue, IsFalse };
    /// <summary>
    /// 时间戳转换后的值
    /// </summary>
    private DateTime startTime;
    public void Start()
    {
       
        /// <summary>
        /// 获得网络时间
        /// </summary>
        StartCoroutine(GetTime());
    }
    /// <summary>
    /// 获取网络时间
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetTime()
    {
        //时间戳
        using UnityWebRequest www = UnityWebRequest.Get("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return www.SendWebRequest();
        if (www.isHttpError || www.isNetworkError)
        {
            monthAndDay = System.DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00");

            // The stored WEEKS flag defaults to 0, which is IsTrue, so a first-ever run on a
            // Monday resets nothing. After that, scores reset only once, on the first run of each
            // Monday.
            if (Week(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) == (int)WeekType.IsTrue)
            {
                if (PlayerPrefs.GetInt(WEEKS) == (int)WeekType.IsFalse)
                {
                    Debug.Log("更新排行榜");
                    PlayerPrefs.SetInt(CLASSMAINSCORE, 0);
                    PlayerPrefs.SetInt(TIMINGMAINSCORE, 0);
                }
                PlayerPrefs.SetInt(WEEKS, (int)WeekType.IsTrue);
            }
            else
            {
                PlayerPrefs.SetInt(WEEKS, (int)WeekType.IsFalse);
                Debug.Log("今天是周" + Week(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day));
            }
        }
        else
        {
            // Takes the first 10 characters after the first '=' in the response body as a
            // timestamp in seconds.
            string Now = www.downloadHandler.text.Split('=')[1].Substring(0, 10);
            startTime = GetTime(Now);
            monthAndDay = startTime.Year.ToString() + startTime.Month.ToString("00") + startTime.Day.ToString("00");
            Debug.Log(monthAndDay);

            if (Week(startTime.Year, startTime.Month, startTime.Day) == 0)
            {
                if (PlayerPrefs.GetInt(WEEKS) == (int)WeekType.IsFalse)
                {
                    Debug.Log("更新排行榜");
                    PlayerPrefs.SetInt(CLASSMAINSCORE, 0);
                    PlayerPrefs.SetInt(TIMINGMAINSCORE, 0);
                }
                PlayerPrefs.SetInt(WEEKS, (int)WeekType.IsTrue);
            }
            else
            {
                PlayerPrefs.SetInt(WEEKS, (int)WeekType.IsFalse);
            }
        }

        // An empty stored day only records today, so InitDay runs only when the day has actually
        // changed.
        if (PlayerPrefs.GetString(TIMEDAY) == "")
        {
            PlayerPrefs.SetString(TIMEDAY, monthAndDay);
        }
        else if (PlayerPrefs.GetString(TIMEDAY) != monthAndDay)
        {
            PlayerPrefs.SetString(TIMEDAY, monthAndDay);
            InitDay();
        }
          
    }
    /// <summary>
    /// 基姆拉尔森公式求时间是周几 0为周一 否则不是 
    /// </summary>
    /// <param name="y"></param>
    /// <param name="m"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    private int Week(int y, int m, int d)
    {
        // The formula counts January and February as months 13 and 14 of the previous year.
        if (m < 3)
        {
            m += 12;
            y--;
        }
        return (d + 2 * m + 3 * (m + 1) / 5 + y + y / 4 - y / 100 + y / 400) % 7;

    }

    /// <summary>
    /// 含有整数的时间戳转换为时间
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public DateTime GetTime(string timeStamp)
    {

        double num = Convert.ToInt64(timeStamp);
        DateTime dateTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The seconds are added to the 1970 epoch, which ToLocalTime treats as UTC, so the derived
        // day follows the device's local date.
        dateTimeStart = dateTimeStart.AddSeconds(num).ToLocalTime();
        return dateTimeStart;
    }
    /// <summary>
    /// Holds today's date as yyyyMMdd, with month and day padded to two digits, so month 3 becomes
    /// 03.
    /// </summary>
    string monthAndDay = "";

}
