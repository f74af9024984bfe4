/*
 * Advances to the next step when the default card is MAN.
 */
using UnityEngine;

public class TT_ManSkip : TT_Common
{
	public override void StartScript()
	{
		if( TutorialManager.Instance.DefaultCard == eDEFAULTCARD.MAN )
		{
			TutorialManager.Instance.SetNextStep();
		}
	}
}
