/*
 * Targets the opposing side of the skill's owner, and lists every card in that player's card list,
 * not just the cards shown. Any owner other than UserPlayer, including one matching neither
 * player, makes UserPlayer the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_Enemy : SK_Tar_Base
{
	public SK_Tar_Enemy()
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
		base.GetAllTargetList(player, CardSkillEffect, ref RetTarget);
	}
}
