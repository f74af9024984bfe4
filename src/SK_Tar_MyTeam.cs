/*
 * Targets the owner and lists every card of the owner whose skill effect position equals that of
 * the skill's card.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_MyTeam : SK_Tar_Base
{
	public SK_Tar_MyTeam()
	{
	}

	public override User GetTarget(CardSkill CardSkill)
	{
		return CardSkill.Owner;
	}

	public override void GetTargetList(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		base.GetSameLineTargetList(CardSkillEffect.Owner, CardSkillEffect.CardInfo, ref RetTarget);
	}
}
