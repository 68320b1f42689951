/*
 * Stores the state of every shop skin cell in an XML file and copies it back onto the cells. Each
 * cell maps by position to one SkinID node that holds its play count, task count and SkinType.
 * XmlCreate builds the file from defaults only when it is missing. XmlRead applies the stored
 * values to the cells and refreshes their labels. UpdateXml writes the current cell values back
 * and then rereads them, and LoadInUseID scans the file for the InUse entry.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using DG.Tweening;
using UnityEngine.UI;

#region 夢
public class Skin
{
    string filePath = "";
    string SkinRoot = "Skin";
    /// <summary>
    /// Task count by cell index: indices 0 to 9 need one completion and 10 to 13 need three; the 14
    /// entries cover cells 0 to 13.
    /// </summary>
    private int[] SkinTaskCount = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 3, 3, 3, 3 };
    // Use this for initialization
    public Skin()
    {
        // Mobile builds write under persistentDataPath; every other platform uses an Xml folder
        // inside dataPath.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = Application.persistentDataPath + "/Skin.xml";
        }
        else
        {
            filePath = Application.dataPath + "/Xml/Skin.xml";
        }
    }

    public void XmlCreate(SkinCell[] SkinCells)
    {
        // An existing file is left alone, so saved progress survives; only a missing file is built
        // from defaults.
        if (!File.Exists(filePath))
        {
            XmlDocument xmldoc = new XmlDocument();

            XmlElement skinroot = xmldoc.CreateElement(SkinRoot);

            for (int i = 0; i < SkinCells.Length; i++)
            {
                SkinCells[i].xmlElementID = xmldoc.CreateElement("SkinID");
                SkinCells[i].xmlElementCondition = xmldoc.CreateElement("SkinType");
                SkinCells[i].xmlElementGameCount = xmldoc.CreateElement("SkinGameCount");
                SkinCells[i].xmlElementTaskCount = xmldoc.CreateElement("SkinTaskCount");
                // The ID attribute is the cell's array index, so node order and cell order must
                // stay aligned.
                SkinCells[i].xmlElementID.SetAttribute("ID", i.ToString());

                // Cell 0 starts owned and in use with one play; other cells keep the SkinType they
                // currently hold and get zero plays.
                if (i == 0)
                {
                    SkinCells[i].xmlElementCondition.InnerText = ((int)SkinType.InUse).ToString();
                    SkinCells[i].xmlElementGameCount.InnerText = "1";
                }
                else
                {
                    SkinCells[i].xmlElementCondition.InnerText = ((int)SkinCells[i].mSkinType).ToString();
                    SkinCells[i].xmlElementGameCount.InnerText = 0.ToString();
                }
                SkinCells[i].xmlElementTaskCount.InnerText = SkinTaskCount[i].ToString();
                // Children are written in GameCount, TaskCount, SkinType order. XmlRead relies on
                // this, because applying SkinType refreshes labels that show GameCount.
                SkinCells[i].xmlElementID.AppendChild(SkinCells[i].xmlElementGameCount);
                SkinCells[i].xmlElementID.AppendChild(SkinCells[i].xmlElementTaskCount);
                SkinCells[i].xmlElementID.AppendChild(SkinCells[i].xmlElementCondition);

                skinroot.AppendChild(SkinCells[i].xmlElementID);
            }

            xmldoc.AppendChild(skinroot);
            xmldoc.Save(filePath);
            // Rereading applies the new defaults to the cells straight away.
            XmlRead(SkinCells);
        }
    }
    public void XmlRead(SkinCell[] SkinCells)
    {
        if (File.Exists(filePath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, loading fetches no external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);

            XmlNode rootNode = xmlDoc.SelectSingleNode(SkinRoot);
            // Nodes are matched to cells by position i, not by the ID attribute, which is only
            // copied into the cell.
            XmlNodeList SkinList = rootNode.ChildNodes;
            for (int i = 0; i < SkinList.Count; i++)
            {
                XmlElement xed = SkinList[i] as XmlElement;
                SkinCells[i].ID = int.Parse(xed.GetAttribute("ID"));
                XmlNodeList SkinSonList = xed.ChildNodes;
                foreach (XmlElement e in SkinSonList)
                {
                    switch (e.Name)
                    {
                        case "SkinGameCount"://读取皮肤游戏的次数
                            if (e.InnerText != null)
                            {
                                SkinCells[i].GameCount = int.Parse(e.InnerText);
                            }
                            break;
                        case "SkinTaskCount"://读取皮肤游戏的任务
                            if (e.InnerText != null)
                            {
                                SkinCells[i].TaskCount = int.Parse(e.InnerText);
                            }
                            break;
                        case "SkinType"://读取皮肤游戏购买状态
                            if (e.InnerText != null)
                            {
                                // The state is stored as an integer. It is cast back to SkinType
                                // and applied through UpdateSkin, which also sets the cell's
                                // button texts.
                                SkinCells[i].UpdateSkin((SkinType)int.Parse(e.InnerText));
                            }
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 更新每个皮肤的使用状态
    /// </summary>
    public void UpdateXml(SkinCell[] SkinCells)
    {
        // Nothing happens if the file is missing, so XmlCreate must have run first.
        if (File.Exists(filePath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);

            XmlNode rootNode = xmlDoc.SelectSingleNode(SkinRoot);
            XmlNodeList SkinList = rootNode.ChildNodes;
            for (int i = 0; i < SkinList.Count; i++)
            {
                XmlElement xed = SkinList[i] as XmlElement;
                XmlNodeList SkinSonList = xed.ChildNodes;
                foreach (XmlElement e in SkinSonList)
                {
                    switch (e.Name)
                    {
                        case "SkinGameCount"://读取皮肤游戏的次数
                            // The in-memory values overwrite the stored text node by node, in cell
                            // order.
                            e.InnerText = SkinCells[i].GameCount.ToString();
                            break;
                        case "SkinTaskCount"://读取皮肤游戏的任务
                            e.InnerText = SkinCells[i].TaskCount.ToString();
                            break;
                        case "SkinType"://读取皮肤游戏购买状态
                            e.InnerText = ((int)SkinCells[i].mSkinType).ToString();
                            break;
                    }
                }
            }
            xmlDoc.Save(filePath);
            // Rereading pushes the saved values back through UpdateSkin, which refreshes every
            // cell's labels.
            XmlRead(SkinCells);
            Debug.Log("保存");
        }
    }
    /// <summary>
    /// 使用中的皮肤ID
    /// </summary>
    /// <returns></returns>
    public int LoadInUseID()
    {
        // Returns the position of the last node whose stored SkinType is InUse. Returns 0 when none
        // matches or the file is missing.
        int id = 0;
        if (File.Exists(filePath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);
            XmlNode rootNode = xmlDoc.SelectSingleNode(SkinRoot);
            XmlNodeList SkinList = rootNode.ChildNodes;

            for (int i = 0; i < SkinList.Count; i++)
            {
                XmlElement xed = SkinList[i] as XmlElement;
                XmlNodeList SkinSonList = xed.ChildNodes;
                foreach (XmlElement e in SkinSonList)
                {
                    string name = e.Name;
                    if (name == "SkinType")
                    {
                        // Each SkinType node is parsed. For example, with InUse stored on nodes 0
                        // and 4, the result is 4.
                        if ((int)SkinType.InUse == int.Parse(e.InnerText))
                        {
                            id = i;
                        }
                    }
                }
            }
        }
        return id;
    }
}
#endregion
