/*
 * Invincibility state that shares the ScriptStaticClass.IsInvincible flag. A pickup of the
 * Invincible type, or EquipDeath with a chosen length, shows the shield particle and runs
 * SuperTime on MonoClass.Instance.Mono. SuperTime sets the flag, waits, clears it and hides the
 * particle. While the flag is set, EquipExecute keeps the particle 0.8 units above the head each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 无敌
/// </summary>
public class Invincible : EquipState
{
    /// <summary>
    /// 计时器
    /// </summary>
    private float Duration = 5;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_SM"></param>
    public Invincible(SnakeMovement _SM) { SM = _SM; }

    public override void EquipEnter(EquipType _EquipType)
    {
        if (_EquipType == EquipType.Invincible)
        {
            Debug.Log("吃到了无敌道具");
            SM.SnakeParticle[(int)EquipType.Invincible].gameObject.SetActive(true);
            SM.SnakeParticle[(int)EquipType.Invincible].Play();
            // Default duration is 5 seconds.
            MonoClass.Instance.Mono.StartCoroutine(SuperTime(Duration));
        }
    }

    /// <summary>
    /// Works like a pickup but takes the duration from the caller. MonoClass.Instance.Mono must
    /// already be assigned, or starting the coroutine throws.
    /// </summary>
    public void EquipDeath(float Duration)
    {
        SM.SnakeParticle[(int)EquipType.Invincible].gameObject.SetActive(true);
        SM.SnakeParticle[(int)EquipType.Invincible].Play();

        MonoClass.Instance.Mono.StartCoroutine(SuperTime(Duration));
    }

    /// <summary>
    /// 设置无敌粒子
    /// </summary>
    public override void EquipExecute()
    {
        if (ScriptStaticClass.IsInvincible && SM.BodyParts.Count > 0)
        {
            SM.SnakeParticle[(int)EquipType.Invincible].transform.position = SM.BodyParts[0].position + new Vector3(0, 0.8f, 0);
        }
    }
    /// <summary>
    /// 吃到无敌道具
    /// </summary>
    /// <returns></returns>
    IEnumerator SuperTime(float _Duration)
    {
        ScriptStaticClass.IsInvincible = true;
        yield return new WaitForSeconds(_Duration);
        // Each call runs its own coroutine, and whichever finishes first clears the flag and hides
        // the particle.
        ScriptStaticClass.IsInvincible = false;
        SM.SnakeParticle[(int)EquipType.Invincible].Stop();
        SM.SnakeParticle[(int)EquipType.Invincible].gameObject.SetActive(false);
    }
}
