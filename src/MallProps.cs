/*
 * On destroy, saves every item count to PlayerPrefs as one string, each count followed by @:
 * counts 2, 0, 5 become 2@0@5@.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml; //xml
using LitJson;

public class MallProps : Reference
{
    /// <summary>
    /// 商店条目
    /// </summary>
  public GoodCell[] GoodMallProps;
    string StringInfo;

    public void Storage() {
        StringInfo = "";
        for (int i = 0; i < GoodMallProps.Length; i++)
        {
            StringInfo += GoodMallProps[i].ItemCnt + "@";
        }
        PlayerPrefs.SetString(ITEMCNT, StringInfo); 

        print(StringInfo);
    }
    private void OnDestroy()
    {
        Storage();
    }


}
