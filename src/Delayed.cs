/*
 * Equip state. For the Delayed type it finds the EquipController by tag and calls InstantiateDel;
 * it ignores every other type.
 */
using UnityEngine;

public class Delayed : EquipState
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_SM"></param>
    public Delayed(SnakeMovement _SM) { SM = _SM; }

    public override void EquipEnter(EquipType _EquipType)
    {
        if (_EquipType == EquipType.Delayed)
        {
            Debug.Log("吃到了延时道具");
            GameObject.FindWithTag("EquipController").GetComponent<EquipController>().InstantiateDel();
        }
    }

}
