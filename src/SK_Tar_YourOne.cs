/*
 * Targets the opposing player of the skill's owner and lists one random active panel card of that
 * player. Any owner other than UserPlayer makes UserPlayer the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_YourOne : SK_Tar_Base
{
	public SK_Tar_YourOne()
	{
	}

	public override User GetTarget(CardSkill CardSkill)
	{
		if (Singleton<BattleInfo>.Instance.UserPlayer == CardSkill.Owner)
		{
			return Singleton<BattleInfo>.Instance.RivalPlayer;
		}
		return Singleton<BattleInfo>.Instance.UserPlayer;
	}

	public override void GetTargetList(CardSkill CardSkillEffect, ref List<Card> RetTarget)
	{
		User player = null;
		if (Singleton<BattleInfo>.Instance.UserPlayer == CardSkillEffect.Owner)
		{
			player = Singleton<BattleInfo>.Instance.RivalPlayer;
		}
		else
		{
			player = Singleton<BattleInfo>.Instance.UserPlayer;
		}
		base.GetTargetListOne(player, CardSkillEffect, ref RetTarget);
	}
}
