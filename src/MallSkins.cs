/*
 * Exposes the shop's skin cells as a singleton, loads their saved state, and demotes the skin in
 * use when another one is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MallSkins : Reference {
    public static MallSkins Instance { get; set; }
    public SkinCell[] SkinMallCell;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 刷新皮肤
    /// </summary>
    public void OnLoadSkin()
    {
        Skin mSkin = new Skin();
        mSkin.XmlCreate(SkinMallCell);
        mSkin.XmlRead(SkinMallCell);
    }
    /// <summary>
    /// 更新皮肤
    /// </summary>
    public void UpdateSkin()
    {
        // Only the InUse cell changes, so a caller can then promote another cell and keep a single
        // skin in use.
        for (int i = 0; i < SkinMallCell.Length; i++)
        {
            if (SkinMallCell[i].mSkinType==SkinType.InUse)
            {
                SkinMallCell[i].UpdateSkin(SkinType.GotYou);
            }
        }
    }
}
