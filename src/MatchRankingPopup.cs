/*
 * Shows the ranking popup for a league chapter and handles its close paths. CMatchRank holds one
 * entry's id, packed result and player flag. SetPopup has MatchManager fill the entry list, then
 * finds the player's position. It hands each row object its entry and index through
 * MatchRankListItem.SetRank and prints the player's one-based rank. Closing opens the league
 * reward box, resets a failed league, or just hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMatchRank
{
    public int m_nId;
    public int m_nResult;
    public bool m_bIsPlayer;

    public CMatchRank(int id, int result, bool IsPlayer = false)
    {
        m_nId = id;
        m_nResult = result;
        m_bIsPlayer = IsPlayer;
    }
}

public class MatchRankingPopup : MonoBehaviour
{
    private Transform m_transform;

    public GameObject[] m_arRankObjList;

    private Chapter m_ChapterData;
    private List<CMatchRank> m_MatchRankList = new List<CMatchRank>();

    /// <summary>
    /// Registers with the back-button manager only while visible. AppBackButtonClick behaves as the
    /// exit button.
    /// </summary>
    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void SetPopup(Chapter ChapterData)
    {
        m_transform = this.transform;
        m_ChapterData = ChapterData;

        UILabel LabelTitle = this.m_transform.Find("LabelTitle").GetComponent<UILabel>();
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(ChapterData.chapter_na_id_Symbol);

        UILabel LabelBtnOk = this.m_transform.Find("BtnOk").Find("Label").GetComponent<UILabel>();
        LabelBtnOk.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm");

        // The list is passed by reference and afterwards read with its index as the rank.
        Singleton<MatchManager>.Instance.SortMatchRank(ref m_MatchRankList, m_ChapterData);

        // Takes the last entry flagged as the player. If no entry is flagged, the player counts as
        // first.
        int nPlayerRank = 0;
        for (int i = 0; i < m_MatchRankList.Count; ++i)
        {
            if (m_MatchRankList[i].m_bIsPlayer)
            {
                nPlayerRank = i;
            }
        }

        this.SetRankList(nPlayerRank);

        UILabel LabelRank = this.m_transform.Find("LabelRank").GetComponent<UILabel>();
        LabelRank.text = (nPlayerRank + 1).ToString();
    }

    private void OkBtnClick()
    {
        if (Singleton<MatchManager>.Instance.IsCompleteLeague(m_ChapterData))
        {
            // The popup stays open here; ActionCloseReward hides it once the reward box closes.
            MsgBoxManager.Instance.MsgBoxReward.OpenLeagueMatchReward(m_ChapterData.Key, true, ActionCloseReward);

        }
        else if (Singleton<MatchManager>.Instance.IsFailCompleteLeague(m_ChapterData))
        {
            Singleton<MatchManager>.Instance.InitLeagueResult();

            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Only the OK path advances the tutorial, and only at STEP_MISSION5.
        if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MISSION5))
        {
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
    }

    private void ExitBtnClick()
    {
        if (Singleton<MatchManager>.Instance.IsCompleteLeague(m_ChapterData))
        {
            MsgBoxManager.Instance.MsgBoxReward.OpenLeagueMatchReward(m_ChapterData.Key, true, ActionCloseReward);

        }
        else if (Singleton<MatchManager>.Instance.IsFailCompleteLeague(m_ChapterData))
        {
            Singleton<MatchManager>.Instance.InitLeagueResult();

            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void ActionCloseReward()
    {
        gameObject.SetActive(false);

        // Completion is checked before InitLeagueResult runs. When the league is complete, the
        // normal game list child is found by the enum's name and its back button is triggered.
        if (Singleton<MatchManager>.Instance.IsCompleteLeague(m_ChapterData))
        {
            Singleton<MatchManager>.Instance.InitLeagueResult();
            MenuMain.instance.gameList.transform.Find(eCONTENT.NORMAL.ToString()).GetComponent<GameList>().MainBackBtnClick();
        }
    }

    private void SetRankList(int PlayerRank)
    {
        // Row i shows entry i, so m_MatchRankList must hold at least as many entries as
        // m_arRankObjList or the indexer throws.
        for (int i = 0; i < m_arRankObjList.Length; ++i)
        {
            GameObject goRank = m_arRankObjList[i];
            CMatchRank MatchRank = m_MatchRankList[i];

            Match matchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchRank.m_nId);
            BasicMatch BaseMatchInfo = Singleton<MatchManager>.Instance.GetMatchInfo(MatchRank.m_nId);

            goRank.GetComponent<MatchRankListItem>().SetRank(MatchRank, matchData, i);
        }
    }

    public void AppBackButtonClick()
    {
        ExitBtnClick();
    }
}
