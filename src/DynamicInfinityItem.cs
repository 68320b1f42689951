using System;
using UnityEngine;

/// <summary>
/// 无限列表的一行: 保存数据, 数据变化时重新显示
/// </summary>
public class DynamicInfinityItem : Reference
{
    [HideInInspector]
    public object mData;
    /// <summary>
    /// 点击这一行时调用
    /// </summary>
    public Action<DynamicInfinityItem> OnSelect;

    public void SetData(object data)
    {
        mData = data;
        OnRenderer();
    }

    /// <summary>
    /// 显示数据, 子类重写; 行名为 Item+数据
    /// </summary>
    protected virtual void OnRenderer()
    {
        gameObject.name = "Item" + mData;
    }
}
