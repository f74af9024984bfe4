/*
 * Subclass of SK_Eff_Base that adds nothing beyond a public constructor.
 */
using UnityEngine;

public class SK_Eff_Temp38 : SK_Eff_Base
{

    public SK_Eff_Temp38()
    {
    }
}
