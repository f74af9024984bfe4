/*
 * In the battle scene only, adds effectValue times 100, truncated, to the BattleSpirits of the
 * side owning the card; for example 0.25 adds 25.
 */
using UnityEngine;

public class SK_RT_Eff_IncRateSpirits : SK_RT_Eff_Base
{
	public SK_RT_Eff_IncRateSpirits()
	{
	}

	public override void ExecuteEffect(Card EffectCard, float effectValue)
	{
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE)
		{
			return;
		}
		User user;
		if (EffectCard.IsUserPlayerCard())
		{
			user = Singleton<BattleInfo>.Instance.UserPlayer;
		}
		else
		{
			user = Singleton<BattleInfo>.Instance.RivalPlayer;
		}
		user.BattleSpirits += (int)(effectValue * 100f);
	}
}
