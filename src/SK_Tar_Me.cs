/*
 * Targets the skill's owner as the user, and only the skill's own card as the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_Me : SK_Tar_Base
{
	public SK_Tar_Me()
	{
	}

	public override User GetTarget(CardSkill CardSkill)
	{
		return CardSkill.Owner;
	}

	public override void GetTargetList(CardSkill CardSkill, ref List<Card> RetTarget)
	{
		RetTarget.Add(CardSkill.CardInfo);
	}
}
