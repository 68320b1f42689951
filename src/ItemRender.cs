/*
 * Renders one ranking row. mData is a zero-based index, shown as index+1, and the name and score
 * come from ranking JSON stored in PlayerPrefs.
 */
using JetBrains.Annotations;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ItemRender : DynamicInfinityItem
{
    public Text m_TxtRanking;
    public Text m_TextName;
    public Text m_TextScore;
    protected override void OnRenderer()
    {
        base.OnRenderer();
        m_TxtRanking.text = ((int)mData + 1).ToString();
        Ranking((int)mData);

        // Even indices (0, 2, …) get a white background and odd ones clear, which stripes the
        // rows.
        if ((int)mData % 2 != 0)
            gameObject.GetComponent<Image>().color = Color.clear;
        else
            gameObject.GetComponent<Image>().color = Color.white;
    }

    public void Ranking(int Value)
    {
        // With nothing stored, only the name shows the placeholder; the score text is left
        // unchanged.
        if (PlayerPrefs.GetString(JsonRanking) == "")
        {
            m_TextName.text = "暂无数据";
        }
        else
        {
            JsonData d = JsonMapper.ToObject(PlayerPrefs.GetString(JsonRanking));
            // Expects res.Ranker[index] to have NickName and Score fields, each passed through
            // NameLength(…, 7).
            m_TextName.text = NameLength(d["res"]["Ranker"][Value]["NickName"].ToString(), 7);
            m_TextScore.text = NameLength(d["res"]["Ranker"][Value]["Score"].ToString(), 7);
        }

    }
}
