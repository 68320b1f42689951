/*
 * Base for background shop cells: holds an integer ID that MallBacks sets to each cell's position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml; //xml
using LitJson;

  /// <summary>
  /// 用于背景页面
  /// </summary>
public class Back : Reference
{
    private int mID;

    public int ID
    {
        get { return mID; }
        set { mID = value; }
    }
}
