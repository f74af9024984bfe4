/*
 * Base for skill targeting. Subclasses override GetTarget and GetTargetList and reuse the helpers
 * here. Some helpers read the active BattleCardN children under a player's card parent on the
 * panel, taking either one at random or all of them. Others walk the player's whole m_CardList,
 * optionally keeping only cards with a given skill effect position. Every helper appends to the
 * caller's RetTarget and none clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_Base
{
	public SK_Tar_Base()
	{
	}

	/// <summary>
	/// By default nothing is added, so RetTarget is left unchanged.
	/// </summary>
	public virtual void GetTargetList(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
	}

	public virtual void GetTargetListOne(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
	}

	/// <summary>
	/// The default gives no target user.
	/// </summary>
	public virtual User GetTarget(CardSkill CardSkillEffect)
	{
		return null;
	}

	public virtual bool IsTargetUser()
	{
		return true;
	}

	/// <summary>
	/// Assumes each child index i has a child named BattleCard{i}. The method collects the indexes
	/// of active children and picks one with Random.Range. Its integer max is exclusive, so three
	/// active cards give index 0, 1 or 2.
	/// </summary>
	public virtual void GetTargetListOne(User player, CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		List<int> list = new List<int>();
		Transform cardsParent = CardPanelManager.Instance.GetPlayerCardsParent(player);
		for (int i = 0; i < cardsParent.GetChildCount(); i++)
		{
			GameObject gameObject = cardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			if (gameObject.activeSelf)
			{
				list.Add(i);
			}
		}
		// When no card is active, nothing is added.
		if (list.Count == 0)
		{
			return;
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		BattleCard component = cardsParent.Find(string.Format("BattleCard{0}", list[index])).GetComponent<BattleCard>();
		RetTarget.Add(component.m_CardInfo);
	}

	public virtual void GetTargetList(User player, CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		Transform cardsParent = CardPanelManager.Instance.GetPlayerCardsParent(player);
		for (int i = 0; i < cardsParent.GetChildCount(); i++)
		{
			GameObject gameObject = cardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			if (gameObject.activeSelf)
			{
				BattleCard component = gameObject.GetComponent<BattleCard>();
				RetTarget.Add(component.m_CardInfo);
			}
		}
	}

	/// <summary>
	/// Adds every card of the player, whether or not it is shown on the panel.
	/// </summary>
	public virtual void GetAllTargetList(User player, CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		for (int i = 0; i < player.m_CardList.Count; i++)
		{
			Card item = (Card)player.m_CardList[i];
			RetTarget.Add(item);
		}
	}

	public virtual void GetSameLineTargetList(User player, Card SkillCard, ref List<Card> RetTarget)
	{
		for (int i = 0; i < player.m_CardList.Count; i++)
		{
			Card card = (Card)player.m_CardList[i];
			if (card.eSkillEffPos == SkillCard.eSkillEffPos)
			{
				RetTarget.Add(card);
			}
		}
	}

	public virtual void GetLineTargetList(User player, eSKILL_EFF_POS eSkillEffectPos, ref List<Card> RetTarget)
	{
		for (int i = 0; i < player.m_CardList.Count; i++)
		{
			Card card = (Card)player.m_CardList[i];
			if (card.eSkillEffPos == eSkillEffectPos)
			{
				RetTarget.Add(card);
			}
		}
	}

	/// <summary>
	/// Returns true only when effect number index of the skill is a flat or rate HP increase. The
	/// index must lie within SkEffectInfoList.
	/// </summary>
	public bool IsUserTargetSkill(CardSkill CardSkillEffect, int index)
	{
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(CardSkillEffect.SkillIndex);
		eSKEFFECT sk_Effect = (eSKEFFECT)skill.SkEffectInfoList[index].Sk_Effect;
		switch (sk_Effect)
		{
		case eSKEFFECT.SK_Eff_IncHP:
		case eSKEFFECT.SK_Eff_IncRateHP:
			return true;
		default:
			return false;
		}
	}
}
