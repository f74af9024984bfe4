/*
 * Targets the owner and lists every card in the owner's card list, whether or not it is shown on
 * the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_Owner : SK_Tar_Base
{
	public SK_Tar_Owner()
	{
	}

	public override User GetTarget(CardSkill CardSkill)
	{
		return CardSkill.Owner;
	}

	public override void GetTargetList(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		base.GetAllTargetList(CardSkillEffect.Owner, CardSkillEffect, ref RetTarget);
	}
}
