/*
 * Magnet state. The first pickup calls InstantiateMag and shows the magnet particle. EquipExecute
 * then counts seconds of play, keeps the particle above the head, and after 10 seconds hides it
 * and destroys the object that ColliderMagnet.ThisGame holds.
 */
using UnityEngine;

public class Magnet : EquipState
{
    /// <summary>
    /// 磁铁判定
    /// </summary>
    private bool IsMagnet;

    /// <summary>
    /// 磁铁效果计时器
    /// </summary>
    private float TimeMagnet;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_SM"></param>
    public Magnet(SnakeMovement _SM) { SM = _SM; }
    /// <summary>
    /// 当装备道具进入时执行
    /// </summary>
    /// <param name="_EquipType"></param>
    public override void EquipEnter(EquipType _EquipType)
    {
        if (_EquipType == EquipType.Magnet)
        {

            var GetCheck = GameObject.FindWithTag("ColliderMagnet");
            // If an object tagged ColliderMagnet already exists the magnet counts as active, so a
            // repeat pickup only restarts the 10-second timer.
            if (GetCheck!=null)
            {
                TimeMagnet = 0;
            }

            else
            {
                Debug.Log("吃到了吸铁石道具"); 
                GameObject.Find("EquipController").GetComponent<EquipController>().InstantiateMag();
                TimeMagnet = 0;
                SM.SnakeParticle[(int)_EquipType].gameObject.SetActive(true);
                SM.SnakeParticle[(int)_EquipType].Play();
                IsMagnet = true;
            }

            
        }
    }
    /// <summary>
    /// 设置粒子
    /// </summary>
    public override void EquipExecute()
    {
        if (IsMagnet && SM.BodyParts.Count > 0)
        {
            // The timer pauses outside GameType.Play. IsMagnet stays set, so counting resumes once
            // play continues.
            if (ScriptStaticClass.SnakeGameType !=GameType.Play)
            {
                    return;
            }
            TimeMagnet += Time.deltaTime;


            if (TimeMagnet<=10)
            {
                SM.SnakeParticle[(int)EquipType.Magnet].transform.position = SM.BodyParts[0].position + new Vector3(0, 0.8f, 0);
                return;
            }
            else
            {
                SM.SnakeParticle[(int)EquipType.Magnet].Stop();
                TimeMagnet = 0;
                SM.SnakeParticle[(int)EquipType.Magnet].gameObject.SetActive(false);
                IsMagnet = false;
                // Destroys the GameObject that the most recently started ColliderMagnet stored in
                // its Start.
                GameObject.Destroy(ColliderMagnet.ThisGame);
            }           
        }

      
    }
}
