using UnityEngine;
using UnityEngine.UI;
using System.Xml; //xml
using LitJson;

 /// <summary>
 /// 得到的类别
 /// </summary>
public class Good : Reference
{
    /// <summary>
    /// 价格
    /// </summary>
    [Header("价格")]
    public int mPrice;
    /// <summary>
    /// 得到的属性
    /// </summary>
    [Header("数量")]
    int mItemCnt;

    /// <summary>
    /// 当前物品的名字
    /// </summary>
    [Header("当前物品的名字")]
    public Text mText;

    /// <summary>
    /// 当前皮肤的图片
    /// </summary>
    [Header("当前皮肤")]
    public Sprite mImage;

    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get { return mPrice; } set { mPrice = value; } }

    /// <summary>
    /// 得到的属性
    /// </summary>
    public int ItemCnt { get { return mItemCnt; } set { mItemCnt = value; } }
    /// <summary>
    /// 当前物品的名字
    /// </summary>
    public Text _Text { get { return mText; } set { mText = value; } }

    /// <summary>
    /// 当前皮肤的图片
    /// </summary>
    public Sprite _Image { get { return mImage; } set { mImage = value; } }
}
