/*
 * Parses the step's first two text values as integers and stores them on TutorialManager as the
 * user's and the rival's spirits.
 */
using UnityEngine;

public class TT_Spirits : TT_Common
{
	public override void StartScript()
	{
		int myValue;
		int rivalValue;
		myValue = int.Parse( m_TutorialData.TT_TValue1 );
		rivalValue = int.Parse( m_TutorialData.TT_TValue2 );

		TutorialManager.Instance.UserPlayerSpirits = myValue;
		TutorialManager.Instance.RivalPlayerSpirits = rivalValue;
	}
}
