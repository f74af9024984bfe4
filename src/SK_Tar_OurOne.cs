/*
 * Targets the owner and lists one random card among the owner's active panel cards, or none if no
 * card is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_OurOne : SK_Tar_Base
{
	public SK_Tar_OurOne()
	{
	}

	public override User GetTarget(CardSkill CardSkill)
	{
		return CardSkill.Owner;
	}

	public override void GetTargetList(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		base.GetTargetListOne(CardSkillEffect.Owner, CardSkillEffect, ref RetTarget);
	}
}
