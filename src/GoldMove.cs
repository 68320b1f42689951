/*
 * Plays the coin-collection effect: a burst of coin copies spawns around this object and flies to
 * SampleEndPos, then the pending coin reward is added to the stored gold total. It runs once at
 * start if the stored GoldMove flag asks for it, and again each time MyDelegate.GoldMove is
 * invoked after Start has registered it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class GoldMove : Reference
{
    /// <summary>
    /// 预设体
    /// </summary>
    [Header("金币的预设体")]
    public RectTransform GoldPrefab;
   
    /// <summary>
    /// 拿到Pos位置
    /// </summary>
    public Transform SampleEndPos;

    /// <summary>
    /// 金币的飞行速度
    /// </summary>
    [Header("金币的飞行速度")]
    public float MoveSpeed = 1;

    void Start()
    {   
        IsMoveGold((GoldMoveType)PlayerPrefs.GetInt(Reference.GoldMove));
        MyDelegate.GoldMove = delegate ()
        {
            StartCoroutine(GoldMoveIE(SampleEndPos.position));
        };
    }

    public void IsMoveGold(GoldMoveType type)
    {
        if (type == GoldMoveType.Start)
        {
            // Clearing the flag before playing keeps the effect from replaying the next time this
            // scene starts.
            PlayerPrefs.SetInt(Reference.GoldMove, 0);
            StartCoroutine(GoldMoveIE(SampleEndPos.position));
        }
    }

    /// <summary>
    /// 拿到IEoffer的位置代表飞到示例场景里
    /// </summary>
    /// <param name="IEoffer"></param>
    /// <returns></returns>
    IEnumerator GoldMoveIE(Vector3 IEoffer)
    {
        yield return new WaitForSeconds(0.1f);
        MyDelegate.AudioStart(GOLD);
        for (int i = 0; i < 9; i++)
        {
            RandomlyGold(IEoffer);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.5f);
        // The reward is credited 0.5 s after the last coin spawns, not when the coins land, and
        // the pending count is zeroed so a second run adds nothing.
        PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + ScriptStaticClass.GoldCoins);
        ScriptStaticClass.GoldCoins = 0;

    }
    /// <summary>
    /// 随机生成创建移动后再删除
    /// </summary>
    private void RandomlyGold(Vector3 offer)
    {
        // Integer arguments give an int from -100 to 99, so each coin starts somewhere in that
        // square of local offsets.
        float x = UnityEngine.Random.Range(-100, 100);
        float y = UnityEngine.Random.Range(-100, 100);
        RectTransform Rect = Instantiate(GoldPrefab);
        Rect.SetParent(transform);
        Rect.localScale = Vector3.one;
        Rect.anchoredPosition3D = new Vector3(x, y, 0);//每一个随机生成的位置都不相同飞行的位置也不相同重新设置位置
        // MoveSpeed is used as the tween duration in seconds, and each copy is destroyed once its
        // move finishes.
        DOTween.Sequence().Append(Rect.DOMove(offer, MoveSpeed)).AppendCallback(() =>
        {
            Destroy(Rect.gameObject);
        });
    }

}
