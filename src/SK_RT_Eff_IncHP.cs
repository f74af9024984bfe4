/*
 * Skill effect that adds effectValue, truncated to int, to a card's HP and redraws its battle card
 * on either side. Without a card panel it does nothing.
 */
using UnityEngine;

public class SK_RT_Eff_IncHP : SK_RT_Eff_Base
{
	public SK_RT_Eff_IncHP()
	{
	}

	public override void ExecuteEffect(Card EffectCard, float effectValue)
	{
		if (CardPanelManager.Instance == null)
		{
			return;
		}
		EffectCard.HP += (int)effectValue;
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
