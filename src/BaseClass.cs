using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 基类
/// </summary>
public class BaseClass : MonoBehaviour
{
    /// <summary>
    /// 初始金币数
    /// </summary>
    protected const int Gold = 200;
}
