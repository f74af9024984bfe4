/*
 * Pages a profile's history list five rows at a time. SetHistory counts the entries whose type and
 * value are both nonzero, returns to the first page and derives the last page index.
 * UpdateHistoryPage fills the five ProfileHistoryItem rows from that page's slice, blanks rows
 * beyond the counted entries, writes "current/total" and toggles each arrow's Enable child. The
 * left and right handlers step the page within 0..m_nTotalPage and redraw.
 */
using System;
using UnityEngine;

public class ProfileHistory : MonoBehaviour
{
    public UILabel LabelTitle;
    public UILabel LabelPage;

    public ProfileHistoryItem[] ar_HistoryItem = new ProfileHistoryItem[5];
    public UIButtonMessage BtnLeft;
    public UIButtonMessage BtnRight;

    BasicHistory[] m_History;       
    private const int c_nMaxCountPage = 5;
    private int m_nCurPage;
    private int m_nTotalPage;
    int m_nValidDataLengh;

    void Start()
    {
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("history_main_title");
    }

    //----------------------------------------
    // Public Function
    //----------------------------------------

    public void SetHistory(BasicHistory[] ProfileHistory)
    {
        LabelPage = transform.Find("LabelPage").GetComponent<UILabel>();

        m_History = ProfileHistory;

        // 유요한 데이터가 몇개인지 확인한다.
        m_nValidDataLengh = 0;
        for (int i = 0; i < m_History.Length; i++)
        {
            // An entry with type 0 or value 0 is not counted. Rows are still read by position from
            // the start of the array, covering the first m_nValidDataLengh slots.
            if (m_History[i].type == 0 || m_History[i].value == 0)
            {
                // pass
            }
            else
            {
                m_nValidDataLengh++;
            }
        }

        m_nCurPage = 0;
        // This is the zero-based last page. 12 entries give 11/5 = 2, shown as 1/3 to 3/3. With no
        // entries, (0-1)/5 truncates to 0, so there is one empty page.
        m_nTotalPage = (m_nValidDataLengh - 1) / c_nMaxCountPage;       // 0 페이지부터 받으므로 -1

        UpdateHistoryPage();
    }

    //----------------------------------------
    // Private Function
    //----------------------------------------

    private void UpdateHistoryPage()
    {
        // 히스토리 배열을 탐색하기 위한 시작 위치
        int nIndexStart = m_nCurPage * c_nMaxCountPage;

        // 페이지당 리스트 숫자만큼 출력하도록 바꾼다.
        for (int i = 0; i < c_nMaxCountPage; i++)
        {
            // Example: page 2 with 12 entries starts at index 10, fills rows from indices 10 and
            // 11, and blanks the last three rows.
            if (nIndexStart < (m_nValidDataLengh))
            {
                ar_HistoryItem[i].SetHistoryItem(m_History[nIndexStart].type,
                                                 m_History[nIndexStart].value,
                                                 m_History[nIndexStart].date);
            }
            else
            {
                ar_HistoryItem[i].SetNoHistoryItem();
            }

            nIndexStart++;
        }


        // 현재 페이지
        LabelPage.text = (m_nCurPage + 1).ToString() + "/" + (m_nTotalPage + 1).ToString();


        // 버튼 show/hide
        bool bEnable;
        bEnable = (m_nCurPage == 0) ? false : true;
        BtnLeft.transform.Find("Enable").gameObject.SetActive(bEnable);

        // The right arrow is hidden on the last page, so with a single page both arrows are
        // hidden.
        bEnable = (m_nCurPage == m_nTotalPage) ? false : true;
        BtnRight.transform.Find("Enable").gameObject.SetActive(bEnable);


    }

    //----------------------------------------
    // Delegate
    //----------------------------------------

    private void LeftBtnClick()
    {
        m_nCurPage--;
        if (m_nCurPage <= 0)
        {
            m_nCurPage = 0;
        }

        UpdateHistoryPage();
    }

    private void RightBtnClick()
    {
        m_nCurPage++;
        if (m_nCurPage >= m_nTotalPage)
        {
            m_nCurPage = m_nTotalPage;
        }

        UpdateHistoryPage();
    }

}
