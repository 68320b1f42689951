/*
 * Stores a count; _EquipCount reads and writes the same public field.
 */
using UnityEngine;
/// <summary>
/// 道具
/// </summary>
public class Equip
{
    public int EquipCount;
    public int _EquipCount
    {
        set { EquipCount = value; }
        get { return EquipCount; }
    }
}
