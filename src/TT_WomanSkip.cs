/*
 * Advances to the next step when the default card is WOMAN.
 */
using UnityEngine;

public class TT_WomanSkip : TT_Common
{
	public override void StartScript()
	{
		if( TutorialManager.Instance.DefaultCard == eDEFAULTCARD.WOMAN )
		{
			TutorialManager.Instance.SetNextStep();
		}
	}
}
