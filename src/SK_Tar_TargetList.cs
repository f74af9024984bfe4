/*
 * Targets whatever is in the card panel's current target list. The target user is the owner of the
 * first entry, and the list holds each entry's card info in order. GetTarget returns null when
 * there is no panel or the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_TargetList : SK_Tar_Base
{
	public SK_Tar_TargetList()
	{
	}

	public override User GetTarget(CardSkill CardSkill)
	{
		if (CardPanelManager.Instance == null)
		{
			return null;
		}
		if (CardPanelManager.Instance.m_TargetObjectList.Count > 0)
		{
			return CardPanelManager.Instance.m_TargetObjectList[0].GetComponent<BattleCard>().m_Owner;
		}
		return null;
	}

	public override void GetTargetList(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			RetTarget.Add(component.m_CardInfo);
		}
	}
}
