/*
 * Fills a card's stat panel: four stat displays with the manager bonuses, the limit break count,
 * the experience still needed and the experience bar. Manager cards hide the stat displays. Each
 * Print resets the increment labels to empty and the expected experience bar to zero.
 */
using UnityEngine;

public class CardStatCtrls : MonoBehaviour {
    public BasicStatDisplayBehaviour m_POWDisplayer;
    public BasicStatDisplayBehaviour m_TECDisplayer;
    public BasicStatDisplayBehaviour m_PHYDisplayer;
    public BasicStatDisplayBehaviour m_SPDDisplayer;

    public LimitBreakInfoBehaviour m_LimitBreak;

    public UILabel m_POWIncLabel;
    public UILabel m_TECIncLabel;
    public UILabel m_PHYIncLabel;
    public UILabel m_SPDIncLabel;

    public UILabel m_ReqExpLabel;
    public UISlider m_ExpProgressBar;
    public UISlider m_ExpectedExpProgressBar;

    public void Print(InvenCard cardInfo)
    {
        // 전열.후열 X
        if (eChPositionExt.IsManager(cardInfo.CharInfo.Ch_Position))
        {
            m_POWDisplayer.gameObject.SetActive(false);
            m_TECDisplayer.gameObject.SetActive(false);
            m_PHYDisplayer.gameObject.SetActive(false);
            m_SPDDisplayer.gameObject.SetActive(false);
        }
        else
        {
            m_POWDisplayer.gameObject.SetActive(true);
            m_TECDisplayer.gameObject.SetActive(true);
            m_PHYDisplayer.gameObject.SetActive(true);
            m_SPDDisplayer.gameObject.SetActive(true);

            // 최대  pow, tec, phy, spd, pow + 총 플러스
            m_POWDisplayer.Display(cardInfo.POW, cardInfo.POWPlusCnt, cardInfo, NumValCalculator.CalcPOW, Singleton<ManagementManager>.Instance.GetIncPowByManager());
            m_TECDisplayer.Display(cardInfo.TEC, cardInfo.TECPlusCnt, cardInfo, NumValCalculator.CalcTEC, Singleton<ManagementManager>.Instance.GetIncTecByManager());
            m_PHYDisplayer.Display(cardInfo.PHY, cardInfo.PHYPlusCnt, cardInfo, NumValCalculator.CalcPHY, Singleton<ManagementManager>.Instance.GetIncPhyByManager());
            m_SPDDisplayer.Display(cardInfo.SPD, cardInfo.SPDPlusCnt, cardInfo, NumValCalculator.CalcSPD, Singleton<ManagementManager>.Instance.GetIncSpdByManager());
        }

        // Limit break, increment labels and experience are set for every card, managers included.
        m_LimitBreak.SetLimitBreakCnt(cardInfo.LimitBreakCnt);

        m_POWIncLabel.text = string.Empty;
        m_TECIncLabel.text = string.Empty;
        m_PHYIncLabel.text = string.Empty;
        m_SPDIncLabel.text = string.Empty;

        // The experience widgets are optional and skipped when not wired; the other fields must be
        // set.
        if (m_ReqExpLabel != null)
        {
            // At max level this shows 0; otherwise it shows the gap to the next level, e.g. ReqExp
            // 1200 with Exp 950 gives 250.
            m_ReqExpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_nextlevel"), (cardInfo.IsMaxLv) ? 0 : cardInfo.ReqExp - cardInfo.Exp);
        }

        if (m_ExpProgressBar != null)
        {
            m_ExpProgressBar.sliderValue = cardInfo.ExpRate;
        }

        if (m_ExpectedExpProgressBar != null)
        {
            m_ExpectedExpProgressBar.sliderValue = 0;
        }
    }
}
