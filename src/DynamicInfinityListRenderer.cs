/*
 * Keeps a long scrolling list cheap by laying out rows only for data entries whose cell overlaps
 * the visible band. SetDataProvider sizes the content to count × cell height and lays it out once,
 * and Update lays it out again whenever the content's y offset changes. Each pass walks every
 * entry, reuses pooled rows in order, creates a row only when the pool runs short, and hides the
 * surplus. Callbacks are copied onto rows during layout, so InitRendererList should come before
 * SetDataProvider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无限列表(挂在 Content 上): 只为落在显示区域内的数据摆放行, 滑动时重新摆放, 行可以复用
/// </summary>
public class DynamicInfinityListRenderer : MonoBehaviour
{
    [Header("行预制体 (ItemRender + Image + Button)")]
    public GameObject m_RenderGO;
    [Header("每行的宽高")]
    public Vector2 m_CellSize;
    [Header("显示区域")]
    public RectTransform m_ViewPort;

    private Action<DynamicInfinityItem> m_OnSelect;
    private Action<DynamicInfinityItem> m_OnUpdate;
    private IList m_Data;
    private List<DynamicInfinityItem> m_Items = new List<DynamicInfinityItem>();
    private float m_LastY;

    public void InitRendererList(Action<DynamicInfinityItem> onSelect, Action<DynamicInfinityItem> onUpdate)
    {
        m_OnSelect = onSelect;
        m_OnUpdate = onUpdate;
    }

    public void SetDataProvider(IList data)
    {
        m_Data = data;
        RectTransform content = GetComponent<RectTransform>();
        content.sizeDelta = new Vector2(content.sizeDelta.x, data.Count * m_CellSize.y);
        UpdateRender();
    }

    void Update()
    {
        // Content 向上滑动时 anchoredPosition.y 变大
        if (m_Data != null && GetComponent<RectTransform>().anchoredPosition.y != m_LastY)
        {
            UpdateRender();
        }
    }

    private void UpdateRender()
    {
        // The offset is saved before layout so that Update skips frames in which the list has not
        // scrolled.
        m_LastY = GetComponent<RectTransform>().anchoredPosition.y;
        // 显示区域: 从滑过的距离往下一个视口高; 每行从上往下排
        Rect view = new Rect(0, m_LastY, m_CellSize.x, m_ViewPort.rect.height);
        int used = 0;
        for (int i = 0; i < m_Data.Count; i++)
        {
            // Row i's cell starts i cell heights down from the content top. It gets a row only if
            // it overlaps the band that is one viewport tall and starts at the scroll offset.
            DynamicRect rect = new DynamicRect(0, i * m_CellSize.y, m_CellSize.x, m_CellSize.y, i);
            if (!rect.Overlaps(view))
            {
                continue;
            }
            if (used == m_Items.Count)
            {
                m_Items.Add(CreateItem());
            }
            DynamicInfinityItem item = m_Items[used++];
            item.gameObject.SetActive(true);
            // Rows go downward from the content's top, so the y is negative. Row 3 with a cell
            // height of 100 sits at -300.
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -rect.Index * m_CellSize.y);
            item.OnSelect = m_OnSelect;
            item.SetData(m_Data[i]);
            if (m_OnUpdate != null)
            {
                m_OnUpdate(item);
            }
        }
        // Rows left over in this pass stay pooled but hidden, so a later pass can reuse them.
        for (int i = used; i < m_Items.Count; i++)
        {
            m_Items[i].gameObject.SetActive(false);
        }
    }

    private DynamicInfinityItem CreateItem()
    {
        DynamicInfinityItem item = Instantiate(m_RenderGO, transform).GetComponent<DynamicInfinityItem>();
        // The handler reads item.OnSelect at click time, so a reused row always calls the callback
        // assigned in the latest pass.
        item.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (item.OnSelect != null)
            {
                item.OnSelect(item);
            }
        });
        return item;
    }
}
