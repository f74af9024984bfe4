/*
 * Fills the special-match button: the subtitle from the special chapter count, and a guerrilla
 * label tween that is shown and restarted only while MatchManager reports a guerrilla match,
 * otherwise hidden and disabled.
 */
using UnityEngine;

public class MatchButtonInfoSPECIAL : MatchButtonInfo
{
    public UILabel m_SubTitleLabel;
    public UITweener m_GuerrillaLabelTw;

    public override void Reset()
    {
        this.m_SubTitleLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_summary_numhole"), Singleton<MatchManager>.Instance.SpecialMatchChapterCnt);

        var exist = Singleton<MatchManager>.Instance.IsExistGuerrilla;
        this.m_GuerrillaLabelTw.gameObject.SetActive(exist);
        
        if (exist)
        {
            this.m_GuerrillaLabelTw.Play(true);
            this.m_GuerrillaLabelTw.Reset();
        }
        else
        {
            this.m_GuerrillaLabelTw.enabled = false;
        }
    }
}
