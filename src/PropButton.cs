/*
 * When the panel wakes, loads each mall item's stored count. On return it saves the counts back
 * through MallProps.Storage, and it shows the stored gold every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具按钮功能的脚本
/// </summary>
public class PropButton : Reference
{
    /// <summary>
    /// 整个界面的金币数量值
    /// </summary>
    public Text Money;
    /// <summary>
    /// 返回商城
    /// </summary>
    public Button ReturnBtn;
    /// <summary>
    /// 方法从本地存储拿到存储的数据用来进行道具界面的刷新
    /// </summary>
    private void Awake()
    {
        List<int> _Store = new List<int>();
        /// <summary>
        /// 这里拿到每个道具的数量
        /// </summary>
        string[] strs = PlayerPrefs.GetString(ITEMCNT).Split('@');
        // The stored string holds counts each followed by '@', so the piece after the last
        // separator is skipped. An empty string yields no counts, and a non-number makes int.Parse
        // throw.
        for (int i = 0; i < strs.Length - 1; i++)
        {
            _Store.Add(int.Parse(strs[i]));
        }

        for (int i = 0; i < _Store.Count; i++)
        {
            // Counts fill GoodMallProps by position, so the stored order must match the list
            // order.
            GetComponent<MallProps>().GoodMallProps[i].ItemCnt = _Store[i];
        }
        _Store.Clear();
    }

    void Start()
    {
        /// <summary>
        /// 返回按钮先注销面板再返回商城面板最后播放音乐
        /// </summary>
        ReturnBtn.onClick.AddListener(()=> {
            gameObject.SetActive(false);          
            // The counts are saved when the panel closes, so changes made while it was open are
            // written back.
            GetComponent<MallProps>().Storage();
            MyDelegate.AudioStart(CLICKBTN);
        });
    }
    private void Update()
    {
        Money.text = NumGold(PlayerPrefs.GetInt(GOLD));
    }
}
