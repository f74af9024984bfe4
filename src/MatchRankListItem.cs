/*
 * Renders one row of a match ranking: the name, points, a win/draw/loss record, and either a live
 * rank or a final promotion result. All these numbers are decimal digit fields of one packed
 * CMatchRank.m_nResult, and the total of the record picks the row's state. Awake caches the child
 * groups by fixed names and fills the localised success and fail labels once.
 */
using UnityEngine;

public class MatchRankListItem : MonoBehaviour
{
    private enum eType
    {
        ING,
        END,
    }

    private Transform m_transform;
    private Transform m_ParentIng;
    private Transform m_ParentEnd;
    private Transform m_ParentRecord;

    private CMatchRank m_MatchRank;
    private MatchRankListItem.eType m_Type;

    static Color m_PlayerNameLabelColor = new Color(254.0f/255.0f, 226.0f/255.0f, 95.0f/255.0f);
    static Color m_NpcNameLabelColor = Color.white;

    private void Awake()
    {
        this.m_transform = this.transform;

        m_ParentIng = m_transform.Find("GroupIng");
        m_ParentEnd = m_transform.Find("GroupEnd");
        m_ParentRecord = m_transform.Find("Record");

        this.SetStaticText();
    }

    private void SetStaticText()
    {
        this.m_ParentEnd.Find("Fail").Find("LabelResult").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_promotion_fail");
        this.m_ParentEnd.Find("Success").Find("LabelResult").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_promotion_success");
    }

    public void SetRank(CMatchRank MatchRankInfo, Match MatchData, int nRank)
    {
        this.m_MatchRank = MatchRankInfo;

        UILabel LabelName = this.m_transform.Find("LabelName").GetComponent<UILabel>();
        // A null MatchData also falls back to the player's nickname and colour, so a row without
        // match data reads as the player.
        if (MatchRankInfo.m_bIsPlayer || MatchData == null)
        {
            LabelName.text = SingletonBehaviour<PlayerAssetManager>.Instance.NickName;
            LabelName.color = m_PlayerNameLabelColor;

        }
        else
        {
            LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(MatchData.match_na_id_Symbol);
            LabelName.color = m_NpcNameLabelColor;
        }

        UILabel LabelPoint = this.m_transform.Find("LabelPoint").GetComponent<UILabel>();
        // Points are m_nResult divided by 1000, e.g. 5210 gives 5.
        LabelPoint.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_point"), MatchRankInfo.m_nResult / 1000);

        // SetRecord sets m_Type, which SetIngAndResult reads, so this order must hold.
        this.SetRecord(MatchRankInfo);
        this.SetIngAndResult(MatchRankInfo, nRank);
    }

    private void SetRecord(CMatchRank MatchRankInfo)
    {
        // The hundreds digit is wins, the tens digit draws and the ones digit losses. For example,
        // 5210 gives 2 wins, 1 draw and 0 losses, a total of 3, which makes the row END.
        int nWin = GetRecordValue(MatchRankInfo.m_nResult, 100);
        UILabel LabelWin = m_ParentRecord.Find("LabelWin").GetComponent<UILabel>();
        LabelWin.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_win"), nWin);

        int nDraw = GetRecordValue(MatchRankInfo.m_nResult, 10);
        UILabel LabelDraw = m_ParentRecord.Find("LabelDraw").GetComponent<UILabel>();
        LabelDraw.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_draw"), nDraw);

        int nLost = GetRecordValue(MatchRankInfo.m_nResult, 1);
        UILabel LabelLose = m_ParentRecord.Find("LabelLose").GetComponent<UILabel>();
        LabelLose.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_lose"), nLost);

        m_Type = this.GetType(nWin + nDraw + nLost);
    }

    private int GetRecordValue(int Result, int Divide)
    {
        // Extracts one decimal digit, so each count is limited to 0..9 and a larger value spills
        // into the next field. Negative results give non-positive digits.
        return (Result / Divide) % 10;
    }

    private void SetIngAndResult(CMatchRank MatchRankInfo, int Rank)
    {
        // In progress: Rank is zero-based. Rank 0 uses the first-place label and background and
        // shows "1"; any other rank uses the generic pair and shows Rank + 1.
        if (this.m_Type == MatchRankListItem.eType.ING)
        {
            m_ParentIng.gameObject.SetActive(true);
            m_ParentEnd.gameObject.SetActive(false);

            UILabel labelIngRank1st = m_ParentIng.Find("LabelIng1st").GetComponent<UILabel>();
            UILabel labelIngRankEtc = m_ParentIng.Find("LabelIngEtc").GetComponent<UILabel>();
            UISprite sprRank1 = m_ParentIng.Find("SprRank1BG").GetComponent<UISprite>();
            UISprite sprRankEtc = m_ParentIng.Find("SprRankEtcBG").GetComponent<UISprite>();

            // All four are hidden first so that a row set again with a different rank keeps no
            // stale pair visible.
            labelIngRank1st.gameObject.SetActive(false);
            labelIngRankEtc.gameObject.SetActive(false);
            sprRank1.gameObject.SetActive(false);
            sprRankEtc.gameObject.SetActive(false);
            
            if (Rank == 0)
            {
                labelIngRank1st.gameObject.SetActive(true);
                sprRank1.gameObject.SetActive(true);

                labelIngRank1st.text = (Rank + 1).ToString();
            }
            else
            {
                labelIngRankEtc.gameObject.SetActive(true);
                sprRankEtc.gameObject.SetActive(true);

                labelIngRankEtc.text = (Rank + 1).ToString();
            }
        }
        else
        {
            m_ParentIng.gameObject.SetActive(false);
            m_ParentEnd.gameObject.SetActive(true);

            Transform goResultNothing = m_ParentEnd.Find("Nothing");
            Transform goResultSuccess = m_ParentEnd.Find("Success");
            Transform goResultFail = m_ParentEnd.Find("Fail");

            goResultNothing.gameObject.SetActive(false);
            goResultSuccess.gameObject.SetActive(false);
            goResultFail.gameObject.SetActive(false);

            // Finished: only the player's row shows promotion. It shows success only at Rank 0
            // (the check is Rank <= 0) and fail otherwise. Other rows show their one-based rank
            // under Nothing.
            if (MatchRankInfo.m_bIsPlayer)
            {
                bool bSuccess = (Rank <= 0);
                if (bSuccess)
                {
                    goResultSuccess.gameObject.SetActive(true);
                }
                else
                {
                    goResultFail.gameObject.SetActive(true);
                }
            }
            else
            {
                goResultNothing.gameObject.SetActive(true);
                goResultNothing.Find("LabelResult").GetComponent<UILabel>().text = (Rank + 1).ToString();
            }
        }
    }

    private MatchRankListItem.eType GetType(int PlayCount)
    {
        // Fewer than three games means in progress, e.g. 1 win and 1 draw give 2, so ING. Three or
        // more give END.
        return PlayCount < 3 ? MatchRankListItem.eType.ING : MatchRankListItem.eType.END;
    }
}
