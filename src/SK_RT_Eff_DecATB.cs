/*
 * Skill effect that adds effectValue to a card's ATB and then refreshes that card's battle card on
 * whichever side has it. Without a card panel it does nothing.
 */
using UnityEngine;

public class SK_RT_Eff_DecATB : SK_RT_Eff_Base
{
	public SK_RT_Eff_DecATB()
	{
	}

	public override void ExecuteEffect(Card EffectCard, float effectValue)
	{
		if (CardPanelManager.Instance == null)
		{
			return;
		}
		// The cast truncates toward zero, so 2.9 adds 2 and -2.9 adds -2.
		EffectCard.ATB += (int)effectValue;
		BattleCard battleCard = null;
		battleCard = CardPanelManager.Instance.GetBattleCard(Singleton<BattleInfo>.Instance.UserPlayer, EffectCard);
		if (battleCard != null)
		{
			battleCard.UpdateATB();
		}
		battleCard = CardPanelManager.Instance.GetBattleCard(Singleton<BattleInfo>.Instance.RivalPlayer, EffectCard);
		if (battleCard != null)
		{
			battleCard.UpdateATB();
		}
	}
}
