/*
 * Keeps per-background view counts in an XML file whose path depends on the platform. OnloadBack
 * sets the path, numbers the cells, creates the file if it is missing, reads it into the cells,
 * and publishes XmlUpdate through MyDelegate.VideoXmlCount. Each update reloads the file, raises
 * one count up to 3, shows the reward popup and sound when the count is 3, then saves and rereads
 * the file so the cells refresh. Children are read by position, so the file's order must match
 * BackMallCell.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml; //xml
using System.IO;
using LitJson;
using static UnityEngine.Debug;

public class MallBacks : Reference
{

     public BackCell[] BackMallCell;

    public GameObject BackAnimObj;

    public static int BGXmlCountID { get; set; }

    /// <summary>
    /// xml存储地址
    /// </summary>
    private string path = "";
    /// <summary>
    /// 读取背景
    /// </summary>
    public void OnloadBack()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = Application.persistentDataPath + "/VidoCount.xml";
        }
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            path = Application.dataPath + "/Xml/VidoCount.xml";
        }

        // IDs equal array positions. XmlCreate names the elements from these IDs, and XmlUpdate
        // looks elements up by that name.
        for (int i = 0; i < BackMallCell.Length; i++)
        {
            BackMallCell[i].ID = i;
        }
        XmlCreate();
        XmlRead();
        MyDelegate.VideoXmlCount = XmlUpdate;
    }
    /// <summary>
    ///创建 Xml
    /// </summary>
    public void XmlCreate()
    {
        if (!File.Exists(path))
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlElemRoot = xmlDoc.CreateElement(BackName);
            for (int i = 0; i < BackMallCell.Length; i++)
            {
                BackMallCell[i].XmlVideoCount = xmlDoc.CreateElement("Back" + BackMallCell[i].ID);

                // The first background starts at 3, which every reader treats as owned, so it is
                // available from the start.
                if (i == 0)
                {
                    BackMallCell[i].XmlVideoCount.InnerText = 3 + ""; 
                }
                else
                {
                    BackMallCell[i].XmlVideoCount.InnerText = BackMallCell[i].VideoCount + "";
                }
                xmlElemRoot.AppendChild(BackMallCell[i].XmlVideoCount);

            }
            xmlDoc.AppendChild(xmlElemRoot);
            xmlDoc.Save(path);
            print("完成Xml创建");
            XmlRead();
        }
    }
    /// <summary>
    /// 更新Xml
    /// </summary>
    public void XmlUpdate(int ID)
    {
        if (File.Exists(path))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNodeList CountList = xmlDoc.SelectSingleNode(BackName).ChildNodes;
            for (int i = 0; i < CountList.Count; i++)
            {
                if (CountList[i].Name == "Back" + ID)
                {
                    // The cap keeps the count at 3 or below: 2 becomes 3, but 3 stays 3.
                    if (((int.Parse(CountList[i].InnerText) < 3)))
                    {
                        CountList[i].InnerText = ((int.Parse(CountList[i].InnerText)) + 1).ToString();

                    }

                    if (((int.Parse(CountList[i].InnerText) >= 3)))
                    {
                        // The popup takes the Image sprite of the cell at the same position as the
                        // matched child.
                        Instantiate(BackAnimObj).GetComponentInChildren<Backeffect>().mImage.
                            sprite = BackMallCell[i].GetComponent<Image>().sprite;
                        MyDelegate.AudioStart(BUYWIN);
                    }

                }
            }
            xmlDoc.Save(path);
            print("Xml,更新");
            XmlRead();
        }
    }
    /// <summary>
    /// 读取 Xml
    /// </summary>
    public void XmlRead()
    {
        if (File.Exists(path))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNodeList CountList = xmlDoc.SelectSingleNode(BackName).ChildNodes;
            for (int i = 0; i < CountList.Count; i++)
            {
                BackMallCell[i].VideoCount = int.Parse(CountList[i].InnerText);
                if (BackMallCell[i].VideoCount >= 3)
                {
                    BackMallCell[i].BackUserMode(BackType.GotYou);
                }
                else
                {
                    BackMallCell[i].BackUserMode(BackType.DidnotHave);
                }
            }
            xmlDoc.Save(path);
        }
        Debug.Log("读取背景Xml成功");
    }
}
