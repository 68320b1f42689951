/*
 * Speed-boost state. A pickup runs a coroutine that adds 1 to SM.speed and sets LerpTimeY to 0.22
 * for 8 seconds, then undoes both. Separately, EquipExecute keeps the boost particle 0.5 below the
 * head and hides it when its own 8-second timer expires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedUp : EquipState
{
    /// <summary>
    /// 是否加速
    /// </summary>
    private bool IsSpeedUp;

    /// <summary>
    /// 加速时间
    /// </summary>
    private float TimeSpeedUp;

    /// <summary>
    /// 观察变量
    /// </summary>
    private bool IsRunning;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_SM"></param>
    public SpeedUp(SnakeMovement _SM) { SM = _SM; }
    /// <summary>
    /// 装备道具
    /// </summary>
    /// <param name="_EquipType"></param>
    public override void EquipEnter(EquipType _EquipType)
    {
        if (_EquipType == EquipType.SpeedUp)
        {
            // IsRunning turns true after the first EquipExecute frame, marking the boost as already
            // running.
            if (!IsRunning)
            {
                Debug.Log("吃到了加速道具");
                //重置时间
                TimeSpeedUp = 0;
               MonoClass.Instance.Mono.StartCoroutine(AccelerateThePropsUp());
                SM.SnakeParticle[(int)_EquipType].gameObject.SetActive(true);
                SM.SnakeParticle[(int)_EquipType].Play();
                IsSpeedUp = true;
            }

            else
            {
                // A repeat pickup starts no second coroutine. For example, picking up at t=0 and
                // again at t=5 restores speed at t=8, while the particle timer restarts and stays
                // shown until about t=13.
                TimeSpeedUp = 0;
                SM.SnakeParticle[(int)_EquipType].gameObject.SetActive(true);
                SM.SnakeParticle[(int)_EquipType].Play();
            }
        }
    }

    /// <summary>
    /// 改变粒子
    /// </summary>
    public override void EquipExecute()
    {
        if (IsSpeedUp && SM.BodyParts.Count > 0)
        {
            // TimeSpeedUp counts only while IsSpeedUp is set and the snake has body parts. At 8
            // seconds it resets the particle and flags, so the next pickup takes the first branch
            // again.
            TimeSpeedUp += Time.deltaTime;
            //加减速粒子随着蛇走
            if (TimeSpeedUp <= 8)
            {
                SM.SnakeParticle[(int)EquipType.SpeedUp].transform.position = SM.BodyParts[0].position -new Vector3(0,0.5f,0);
                IsRunning = true;
            }
            else
            {
                SM.SnakeParticle[(int)EquipType.SpeedUp].Stop();
                TimeSpeedUp = 0;
                SM.SnakeParticle[(int)EquipType.SpeedUp].gameObject.SetActive(false);
                IsSpeedUp = false;
                IsRunning = false;
            }


        }
    }


    #region  协程修改蛇速度
    /// <summary>
    /// 加速
    /// </summary>
    /// <returns></returns>
    IEnumerator AccelerateThePropsUp()
    {
        SM.speed += 1;
        SM.LerpTimeY = 0.22f;
        yield return new WaitForSeconds(8);
        // Undoes the boost by subtracting 1 instead of restoring a saved value. LerpTimeY is
        // always set back to 0.19, whatever it was before.
        SM.speed -= 1;
        SM.LerpTimeY = 0.19f;
    }
    #endregion

}
