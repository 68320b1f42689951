/*
 * Picks the in-game background at startup from the view-count XML file that MallBacks writes. It
 * collects the indices whose count has reached 3 and shows a random one of them. If the file does
 * not exist, it falls back to the first sprite.
 */
using System.Collections.Generic;
using System;
using System.Xml; //xml
using System.IO;
using UnityEngine;

public class MallBGSprite : Reference
{
    public Sprite[] MallBG;

    public SpriteRenderer BGImage;

    /// <summary>
    /// xml存储地址
    /// </summary>
    private string path = "";

    private List<int> Number = new List<int>();

    // Start is called before the first frame update
    void Awake()
    {
      
        Backmanager();
    }
    /// <summary>
    /// 背景管理
    /// </summary>
    void Backmanager() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = Application.persistentDataPath + "/VidoCount.xml";
        }
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            path = Application.dataPath + "/Xml/VidoCount.xml"; 
        }

        if (File.Exists(path))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNodeList CountList = xmlDoc.SelectSingleNode(BackName).ChildNodes;
            for (int i = 0; i < CountList.Count; i++)
            {
                // Children are matched to MallBG by position, so a child with a count of 3 or more
                // makes the sprite at that index eligible. For example, counts 3, 0, 5 give
                // indices 0 and 2.
                if (int.Parse(CountList[i].InnerText) >= 3)
                {
                    Number.Add(i);
                }
            }

            BGImage.sprite = MallBG[Number[UnityEngine.Random.Range(0, Number.Count)]];
        }
        else
        {
            BGImage.sprite = MallBG[0];
        }


        Debug.Log("读取背景Xml成功");
        Number.Clear();
    }
}
