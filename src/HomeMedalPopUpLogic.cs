/*
 * Tracks medal progress in an XML file under persistentDataPath and opens a medal window the first
 * time a target is reached. Four parallel arrays, indexed by (int)MedalType, hold each medal's
 * name, target, gold and condition text. Every public call reloads the file through LoadXml, which
 * creates the file with one node per medal when it does not exist yet. MedalElement finds a
 * medal's node by ID, or appends one. RecordProgress saves before calling PopUp, so the earned
 * flag is already on disk even when the window prefab cannot be loaded.
 */
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 勋章: 进度存在 Medal.xml, 第一次获得时弹出勋章窗口
/// </summary>
public static class HomeMedalPopUpLogic
{
    #region 勋章表 (MedalType 顺序): 名字, 目标, 金币, 条件
    private static readonly string[] MedalName = { "爱的托举", "勇气骑士", "千里良驹", "道具达人", "开放之人", "帽子戏法", "天空之神",
        "心灵导师", "永不停歇", "百战老兵", "初次体验", "持之以恒", "疯狂森林", "杰出外交官" };
    private static readonly int[] MedalTarget = { 10000, 500, 1000, 10, 14, 5, 100, 60, 100, 200, 1, 50, 100, 50 };
    private static readonly int[] MedalGold = { 500, 200, 300, 100, 500, 100, 300, 300, 200, 400, 50, 300, 500, 300 };
    private static readonly string[] MedalCondition = { "累计得分达到10000", "单局获得500金币", "单局获得1000金币", "使用道具10次",
        "拥有全部14款皮肤", "复活5次", "观看100次视频", "坚持60天", "完成100局游戏", "完成200局游戏", "完成第一局游戏",
        "坚持游戏50天", "坚持游戏100天", "分享50次" };
    #endregion

    private const string MedalRoot = "Medal";
    private static string FilePath { get { return Application.persistentDataPath + "/Medal.xml"; } }

    #region 记录进度
    /// <summary>
    /// count: 调用者的累计数(已按目标封顶); 不给 count 表示现在就获得
    /// </summary>
    public static void RecordProgress(MedalType type, int? count = null)
    {
        int i = (int)type;
        XmlDocument doc = LoadXml();
        XmlElement e = MedalElement(doc, i);
        // The count is capped at the target. With a target of 500, a count of 620 gives 500, and
        // no count gives 500 at once.
        int n = count ?? MedalTarget[i];
        n = n < MedalTarget[i] ? n : MedalTarget[i];
        // Stored progress only rises, so a count of 3 after a stored 7 leaves the 7 in place.
        if (n > int.Parse(e["Count"].InnerText))
        {
            e["Count"].InnerText = n.ToString();
        }
        // Earned is set only once, so reaching the target again opens no second window.
        bool popUp = e["Earned"].InnerText != "1" && n >= MedalTarget[i];
        if (popUp)
        {
            e["Earned"].InnerText = "1";
        }
        doc.Save(FilePath);
        if (popUp)
        {
            PopUp(type);
        }
    }
    #endregion

    #region 勋章墙显示
    /// <summary>
    /// 每个勋章的名字和进度 "n/目标" 或 "已获得"
    /// </summary>
    public static string[] MedalStates()
    {
        XmlDocument doc = LoadXml();
        string[] states = new string[MedalName.Length];
        for (int i = 0; i < states.Length; i++)
        {
            XmlElement e = MedalElement(doc, i);
            // An earned medal shows 已获得. Otherwise it shows the count over the target, for example
            // 3/10.
            states[i] = MedalName[i] + "\n" + (e["Earned"].InnerText == "1" ? "已获得" : e["Count"].InnerText + "/" + MedalTarget[i]);
        }
        return states;
    }
    #endregion

    #region 弹窗
    private static void PopUp(MedalType type)
    {
        GameObject prefab = Resources.Load<GameObject>("Windows/Medal");
        if (prefab == null)
        {
            return;
        }
        MedalRotate medal = Object.Instantiate(prefab).GetComponent<MedalRotate>();
        // The sprite is looked up by the enum member's name, for example Medal/HatTrick.
        medal.FrontSprite = Resources.Load<Sprite>("Medal/" + type);
        medal.Name = MedalName[(int)type];
        medal.MedalGold = MedalGold[(int)type];
        medal.BabyText = MedalCondition[(int)type];
    }
    #endregion

    #region Xml
    private static XmlDocument LoadXml()
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external references in the file, such as a DTD, are not fetched.
        doc.XmlResolver = null;
        if (File.Exists(FilePath))
        {
            doc.Load(FilePath);
        }
        else
        {
            // 第一次: 建立每个勋章的节点
            doc.AppendChild(doc.CreateElement(MedalRoot));
            for (int i = 0; i < MedalName.Length; i++)
            {
                MedalElement(doc, i);
            }
            doc.Save(FilePath);
        }
        return doc;
    }

    /// <summary>
    /// 找到 ID 为 index 的勋章节点, 没有就新建
    /// </summary>
    private static XmlElement MedalElement(XmlDocument doc, int index)
    {
        XmlNode root = doc.SelectSingleNode(MedalRoot);
        // A linear search by the ID attribute. A node appended here for a missing medal is kept
        // only if the caller saves the document afterwards, and MedalStates does not save.
        foreach (XmlNode node in root.ChildNodes)
        {
            XmlElement e = node as XmlElement;
            if (e != null && e.GetAttribute("ID") == index.ToString())
            {
                return e;
            }
        }
        XmlElement medal = doc.CreateElement("MedalID");
        medal.SetAttribute("ID", index.ToString());
        medal.AppendChild(doc.CreateElement("Count")).InnerText = "0";
        medal.AppendChild(doc.CreateElement("Earned")).InnerText = "0";
        root.AppendChild(medal);
        return medal;
    }
    #endregion
}
