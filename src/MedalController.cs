/*
 * Copies each medal's state text from HomeMedalPopUpLogic into the UI texts in order, stopping at
 * whichever array is shorter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 勋章墙: 显示每个勋章的进度和是否获得
/// </summary>
public class MedalController : MonoBehaviour
{
    [Header("14个勋章的文字, MedalType 顺序")]
    public Text[] MedalTexts;

    /// <summary>
    /// 从 Medal.xml 读取进度
    /// </summary>
    public void UpdateLoadXml()
    {
        string[] states = HomeMedalPopUpLogic.MedalStates();
        for (int i = 0; i < MedalTexts.Length && i < states.Length; i++)
        {
            MedalTexts[i].text = states[i];
        }
    }
}
