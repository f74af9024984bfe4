/*
 * Adds effectValue, truncated to int, to a card's Organic value; a null card is ignored.
 */
using UnityEngine;

public class SK_RT_Eff_OrganicDamage : SK_RT_Eff_Base
{
	public SK_RT_Eff_OrganicDamage()
	{
	}

	public override void ExecuteEffect(Card EffectCard, float effectValue)
	{
		if (EffectCard == null)
		{
			return;
		}
		EffectCard.Organic += (int)effectValue;
	}
}
