/*
 * Adds effectValue, truncated to int, to a card's ATB and refreshes its battle card. If the rival
 * side has no battle card for it, the line push cards of both sides are also checked, and a match
 * is refreshed.
 */
using UnityEngine;

public class SK_RT_Eff_IncATB : SK_RT_Eff_Base
{
	public SK_RT_Eff_IncATB()
	{
	}

	public override void ExecuteEffect(Card EffectCard, float effectValue)
	{
		if (CardPanelManager.Instance == null)
		{
			return;
		}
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
		// At this point battleCard holds only the rival lookup, so this branch runs whenever the
		// rival side has no battle card for EffectCard.
		if (battleCard == null)
		{
			BattleCard linePushCard = CardPanelManager.Instance.GetLinePushCard(Singleton<BattleInfo>.Instance.UserPlayer);
			if (linePushCard != null && linePushCard.m_CardInfo == EffectCard)
			{
				battleCard = linePushCard;
			}
			// If both line push cards hold EffectCard, the rival's is used because it is checked
			// last.
			BattleCard linePushCard2 = CardPanelManager.Instance.GetLinePushCard(Singleton<BattleInfo>.Instance.RivalPlayer);
			if (linePushCard2 != null && linePushCard2.m_CardInfo == EffectCard)
			{
				battleCard = linePushCard2;
			}
			if (battleCard != null)
			{
				battleCard.UpdateATB();
			}
		}
	}
}
