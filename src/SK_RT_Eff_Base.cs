/*
 * Base class with a virtual ExecuteEffect(card, value) hook whose default does nothing.
 */
using UnityEngine;

public class SK_RT_Eff_Base
{

    public SK_RT_Eff_Base()
    {
    }

    public virtual void ExecuteEffect(Card EffectCard, float effectValue)
    {
    }
}
