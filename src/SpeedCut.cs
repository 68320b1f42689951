using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedCut : EquipState
{
    /// <summary>
    /// 是否减速
    /// </summary>
    private bool IsSpeedCut;

    /// <summary>
    /// 减速时间
    /// </summary>
    private float TimeSpeedCut;

    /// <summary>
    /// 观察变量
    /// </summary>
    private bool IsRunning;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_SM"></param>
    public SpeedCut(SnakeMovement _SM) { SM = _SM; }
    /// <summary>
    /// 装备道具
    /// </summary>
    /// <param name="_EquipType"></param>
    public override void EquipEnter(EquipType _EquipType)
    {
        if (_EquipType == EquipType.SpeedCut)
        {
            // IsRunning is only set by EquipExecute, so a second pickup before its first frame also
            // takes this branch.
            if (!IsRunning)
            {
                Debug.Log("吃到了减速道具");
                MonoClass.Instance.Mono.StartCoroutine(AccelerateThePropsCut());
                TimeSpeedCut = 0;
                SM.SnakeParticle[(int)_EquipType].gameObject.SetActive(true);
                SM.SnakeParticle[(int)_EquipType].Play();
                IsSpeedCut = true;
            }

            else
            {
                // A repeat pickup resets the particle timer and starts another coroutine, so
                // slowdowns stack: two pickups lower speed by 2.6 until each 8-second wait ends.
                TimeSpeedCut = 0;
                MonoClass.Instance.Mono.StartCoroutine(AccelerateThePropsCut());
            }
        }
    }

    /// <summary>
    /// 改变粒子
    /// </summary>
    public override void EquipExecute()
    {
        if (IsSpeedCut && SM.BodyParts.Count > 0)
        {
            TimeSpeedCut += Time.deltaTime;
            //加减速粒子随着蛇走
            if (TimeSpeedCut <= 8)
            {
                SM.SnakeParticle[(int)EquipType.SpeedCut].transform.position = SM.BodyParts[0].position-new Vector3(0,0.5f,0);
                IsRunning = true;
            }
            else
            {
                SM.SnakeParticle[(int)EquipType.SpeedCut].Stop();
                TimeSpeedCut = 0;
                SM.SnakeParticle[(int)EquipType.SpeedCut].gameObject.SetActive(false);
                IsSpeedCut = false;
                IsRunning = false;
            }


        }
    }

    #region  协程修改蛇速度
    /// <summary>
    /// 减速
    /// </summary>
    /// <returns></returns>
    IEnumerator AccelerateThePropsCut()
    {
        // Speed drops by 1.3 for 8 seconds and then comes back by the same amount; LerpTimeY goes
        // to 0.19 rather than its earlier value.
        SM.speed -= 1.3f;
        SM.LerpTimeY = 0.14f;
        yield return new WaitForSeconds(8);
        SM.speed += 1.3f;
        SM.LerpTimeY = 0.19f;
    }
    #endregion
}
