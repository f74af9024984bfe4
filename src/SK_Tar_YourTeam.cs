/*
 * Targets the opposing player of the skill's owner and lists their cards on the line that faces
 * the skill card's line. Any owner other than UserPlayer makes UserPlayer the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class SK_Tar_YourTeam : SK_Tar_Base
{
	public SK_Tar_YourTeam()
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
		// The local variable shares its enum type's name; C# still resolves eSKILL_EFF_POS.DF and
		// the others to enum members. DF maps to FW and FW to DF, MF stays MF, and any other
		// position passes through unchanged.
		eSKILL_EFF_POS eSKILL_EFF_POS = CardSkillEffect.CardInfo.eSkillEffPos;
		if (CardSkillEffect.CardInfo.eSkillEffPos == eSKILL_EFF_POS.DF)
		{
			eSKILL_EFF_POS = eSKILL_EFF_POS.FW;
		}
		else if (CardSkillEffect.CardInfo.eSkillEffPos == eSKILL_EFF_POS.MF)
		{
			eSKILL_EFF_POS = eSKILL_EFF_POS.MF;
		}
		else if (CardSkillEffect.CardInfo.eSkillEffPos == eSKILL_EFF_POS.FW)
		{
			eSKILL_EFF_POS = eSKILL_EFF_POS.DF;
		}
		base.GetLineTargetList(player, eSKILL_EFF_POS, ref RetTarget);
	}
}
