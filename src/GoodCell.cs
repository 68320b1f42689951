/*
 * A shop item cell that buys one unit with gold. On click it checks and deducts the gold stored in
 * PlayerPrefs, raises ItemCnt, and updates the label. It then spawns a popup that shows the item's
 * sprite and name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml; //xml
using LitJson;

public class GoodCell : Good
{
    /// <summary>
    /// 用于独立类型
    /// </summary>
    public EquipType _mEquipType;
    public EquipType EquipType { get { return _mEquipType; } set { _mEquipType = value; } }

    public Text CellCntText;

    public Button _Button;

    public Text GoldText;

    public RectTransform _RectTransform;

    // Start is called before the first frame update
    void Start()
    {
        CellCntText.text = "已有 " + ItemCnt;
        GoldText.text = Price+"";
        _Button.onClick.AddListener(AddItemCnt);
    }

    public void AddItemCnt()
    {
        // If gold is short, a message is shown and nothing changes. Otherwise the price is
        // subtracted: 100 gold at a price of 30 leaves 70.
        if (PlayerPrefs.GetInt(GOLD) >= Price)
        {
            PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) - Price);
        }
        else
        {
            Windows("金币不足",0.6f);
            return;
        }

        MyDelegate.AudioStart(BUYWIN);
        ItemCnt += 1;
        CellCntText.text = "已有 " + ItemCnt;
        var index=Instantiate(_RectTransform);
        index.GetComponentInChildren<Propeffect>()._Image.GetComponent<Image>().sprite = _Image;
        index.GetComponentInChildren<Propeffect>().HitText.text = _Text.text + "+1";
    }
}
