/*
 * Equip state. For the Dynamite type it finds the EquipController by object name, not by tag as
 * Delayed does, and calls InstantiateDyn.
 */
using UnityEngine;

public class Dynamite : EquipState
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_SM"></param>
    public Dynamite(SnakeMovement _SM) { SM = _SM; }

    public override void EquipEnter(EquipType _EquipType)
    {
        if (_EquipType == EquipType.Dynamite)
        {
            Debug.Log("吃到了爆破道具");
            GameObject.Find("EquipController").GetComponent<EquipController>().InstantiateDyn();
        }
    }

}
