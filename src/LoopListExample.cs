/*
 * OnLoad registers OnSelectHandler with the list renderer and then supplies integers 0 to
 * RanCount-1 as item data. For example, a RanCount of 10 gives items 0 through 9.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LoopListExample : MonoBehaviour
{
    public DynamicInfinityListRenderer m_Dl;
    public int RanCount;

    public void OnLoad()
    {
        m_Dl.InitRendererList(OnSelectHandler, null);

        List<int> mdata = new List<int>();

        for (int i = 0; i < RanCount; i++)
        {
            mdata.Add(i);
        }

        m_Dl.SetDataProvider(mdata);
    }

    private void OnSelectHandler(DynamicInfinityItem item)
    {
        print("on select " + item);
    }
}
