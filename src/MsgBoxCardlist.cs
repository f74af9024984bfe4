/*
 * Fills a scrolling popup that lists, for one gacha, the cards it can drop at 5, 4 and 3 stars.
 * Open clears the legend marks left from the previous opening, has Print fill each star block,
 * then stacks the blocks one under another. Print must run before Sort because Print resizes each
 * block's Bg, and Sort reads that height. The legend mark objects are kept in m_LegendMarks so the
 * next Open can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class MsgBoxCardList : MonoBehaviour
{
    public UILabel m_NoticeLabel;

    public GameObject m_Content5StarObj;
    public GameObject m_Content4StarObj;
    public GameObject m_Content3StarObj;

    /// <summary>
    /// Vertical gap between stacked blocks, also used to place the 5-star block under the notice
    /// label.
    /// </summary>
    private const float GapContents = 27.0f;
    private const float GapTopSpace = 21.0f;
    
    public UIDraggablePanel m_ScrollPanel;
    public UIDragPanelContents m_Contents;

    public GameObject m_LegendTxtPrefab;

    /// <summary>
    /// Legend mark objects created by Print; Open destroys and clears them before rebuilding the
    /// lists.
    /// </summary>
    private List<GameObject> m_LegendMarks = new List<GameObject>();

    public void Open(GachaEvent gachaInfo)
    {
        this.gameObject.SetActive(true);
        m_ScrollPanel.ResetPositionOrigin();

        // GachaColor gachas use a different summary text from event gachas.
        string summaryKey = gachaInfo is GachaColor ? "GachaSummary" : "GachaEventSummary";
        m_NoticeLabel.text = DBManager.Instance.GetText(summaryKey);

        foreach (GameObject mark in m_LegendMarks)
            Destroy(mark);
        m_LegendMarks.Clear();

        Print(m_Content5StarObj, gachaInfo.Gacha_table_5_Symbol, DBManager.Instance.GetGachaTable(gachaInfo.Gacha_table, 5));
        Print(m_Content4StarObj, gachaInfo.Gacha_table_4_Symbol, DBManager.Instance.GetGachaTable(gachaInfo.Gacha_table, 4));
        Print(m_Content3StarObj, gachaInfo.Gacha_table_3_Symbol, DBManager.Instance.GetGachaTable(gachaInfo.Gacha_table, 3));

        UIUtil.RepositionObj(m_NoticeLabel.transform, m_Content5StarObj.transform, GapContents);
        Sort(m_Content5StarObj, m_Content4StarObj);
        Sort(m_Content4StarObj, m_Content3StarObj);

        // Runs after all text and positions are set, so the collider it adds covers the final
        // layout.
        NGUITools.AddWidgetCollider(m_Contents.gameObject);
    }

    /// <summary>
    /// Writes one line per card into the block's ListLabel, then resizes the block's Bg to fit the
    /// text. It then places a legend mark at the end of each legend card's line.
    /// </summary>
    private void Print(GameObject contentObj, Symbol titleTxtId, List<Character> dropCardList)
    {
        Transform t = contentObj.transform;
        UILabel titleLbl = t.Find("TitleLabel").GetComponent<UILabel>();
        titleLbl.text = DBManager.Instance.GetText(titleTxtId);

        UILabel lbl = t.Find("ListLabel").GetComponent<UILabel>();
        StringBuilder listBuilder = new StringBuilder();
        List<int> legendIdxs = new List<int>();  // 전설 카드에만 입혀지는 문구. 해당 카드의 index를 담는다.

        for (int i = 0; i < dropCardList.Count; i++)
        {
            Character c = dropCardList[i];

            if (listBuilder.Length > 0) listBuilder.Append('\n');
            // The first part copies 8 characters of the block's title, starting at its first '[',
            // such as a colour tag "[RRGGBB]", so each line takes the title's colour. [-] closes
            // that colour.
            listBuilder.AppendFormat("{0}{1}[-] {2}[CBFE00]{3}[-]",
                titleLbl.text.Substring(titleLbl.text.IndexOf('['), 8),
                string.Format(DBManager.Instance.GetText("Gacha_info_grade"), c.Ch_Value),
                DBManager.Instance.GetText(c.Ch_Name_ID_Symbol),
                c.IsEvolutionable7Star ? DBManager.Instance.GetText("Gacha_info_Evol") : string.Empty);

            if (c.IsLegend)
                legendIdxs.Add(i + 1);
        }

        lbl.text = listBuilder.ToString();
        UIUtil.ResizeTextBoxBg(t.Find("Bg").GetComponent<UISprite>(), lbl, GapTopSpace);
        
        // 전설 마크
        foreach (int i in legendIdxs)
        {
            Vector2 pos = lbl.CalculateLineEndPos(i, true);

            // Marks are added under the block on every call and removed again by Open before
            // the lists are rebuilt.
            GameObject g = Instantiate(m_LegendTxtPrefab) as GameObject;
            m_LegendMarks.Add(g);
            g.transform.parent = t;
            g.transform.localPosition = new Vector3(pos.x, pos.y, -0.2f);
            g.transform.localScale = Vector3.one;
        }
    }

    // 순서에 맞게 섞는다. ( Bg.scale.y // 간격 )
    private void Sort(GameObject topObj, GameObject bottomObj)
    {
        Transform topTm = topObj.transform;
        Transform bottomTm = bottomObj.transform;

        float topSizeY = topTm.Find("Bg").localScale.y;
        Vector3 pos = bottomTm.localPosition;
        pos.y = topTm.localPosition.y - topSizeY - MsgBoxCardList.GapContents;
        bottomTm.localPosition = pos;
    }

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
