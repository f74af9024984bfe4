/*
 * Shows the experience gained after a battle is cleared: SetData writes the amount and fills four
 * slot lists (FW, MF, DF, GK) with cards from the chosen team formation. Each slot's perform
 * animation is started by StartPerform, which the panel calls itself once its position tween
 * finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleClearCardContentsPanel : MonoBehaviour
{
	public UILabel m_ExpLabel;

	public List<BattleClearCardContent> m_FWList;
	public List<BattleClearCardContent> m_MFList;
	public List<BattleClearCardContent> m_DFList;
	public List<BattleClearCardContent> m_GKList;

	void Awake()
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		// Assigning with = replaces any handler already on this field, so this becomes the only
		// finish action.
		tween.onFinished = delegate(UITweener finishedTween) {
			StartPerform();
		};
	}
	public void SetData(int teamIdx, int exp)
	{
		// For example, exp 150 shows "+150"; the same exp value is also handed to every slot.
		m_ExpLabel.text = string.Format("+{0}", exp);

		TeamFormation teamFormation = TeamFormationManager.Instance.GetFormation(teamIdx);

		// Index 0 of the ace card's Ch_Elements is read again in every lookup below, so that array
		// needs at least one entry.
		Card equippedAceCard = BattleInfo.Instance.UserPlayer.GetAceCard();

		for (int i = 0; i < m_FWList.Count; i++)
		{
			// The loop index i is the slot's index within the position. The 1 is passed unchanged
			// for all four positions.
			m_FWList[i].SetData(teamFormation.GetCardExceptionExtra(eChPosition.FW, i, 1, equippedAceCard.data.CharInfo.Ch_Elements[0]), exp);
		}

		for (int i = 0; i < m_MFList.Count; i++)
		{
			m_MFList[i].SetData(teamFormation.GetCardExceptionExtra(eChPosition.MF, i, 1 , equippedAceCard.data.CharInfo.Ch_Elements[0]), exp);
		}

		for (int i = 0; i < m_DFList.Count; i++)
		{
			m_DFList[i].SetData(teamFormation.GetCardExceptionExtra(eChPosition.DF, i, 1, equippedAceCard.data.CharInfo.Ch_Elements[0]), exp);
		}

		for (int i = 0; i < m_GKList.Count; i++)
		{
			m_GKList[i].SetData(teamFormation.GetCardExceptionExtra(eChPosition.GK, i, 1 , equippedAceCard.data.CharInfo.Ch_Elements[0]), exp);
		}
	}

	public void StartPerform()
	{
		foreach(BattleClearCardContent fw in m_FWList)
		{
			fw.StartPerform();
		}
		foreach(BattleClearCardContent mf in m_MFList)
		{
			mf.StartPerform();
		}
		foreach(BattleClearCardContent df in m_DFList)
		{
			df.StartPerform();
		}
		foreach(BattleClearCardContent gk in m_GKList)
		{
			gk.StartPerform();
		}
	}
}
