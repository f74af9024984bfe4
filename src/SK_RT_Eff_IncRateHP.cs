/*
 * Skill effect that changes a card's HP by a fraction of its MaxHP, then redraws its battle card
 * on the user or rival side.
 */
using UnityEngine;

public class SK_RT_Eff_IncRateHP : SK_RT_Eff_Base
{
	public SK_RT_Eff_IncRateHP()
	{
	}

	public override void ExecuteEffect(Card EffectCard, float effectValue)
	{
		if (CardPanelManager.Instance == null)
		{
			return;
		}
		// With MaxHP 200, an effectValue of 0.15 adds 30. An effectValue of 0.004 adds 0, because
		// the product is truncated.
		EffectCard.HP += (int)((float)EffectCard.MaxHP * effectValue);
		BattleCard battleCard = null;
		battleCard = CardPanelManager.Instance.GetBattleCard(Singleton<BattleInfo>.Instance.UserPlayer, EffectCard);
		if (battleCard != null)
		{
			battleCard.UpdateHP(0, true, null);
		}
		battleCard = CardPanelManager.Instance.GetBattleCard(Singleton<BattleInfo>.Instance.RivalPlayer, EffectCard);
		if (battleCard != null)
		{
			battleCard.UpdateHP(0, true, null);
		}
	}
}
