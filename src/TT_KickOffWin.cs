/*
 * Parses the step's first text value as an integer: 1 sets KickOffWin true, any other number
 * false, and SetKickOffWin is raised either way.
 */
using UnityEngine;

public class TT_KickOffWin : TT_Common
{
	public override void StartScript()
	{
		int value;
		value = int.Parse( m_TutorialData.TT_TValue1 );

		TutorialManager.Instance.KickOffWin = ( value == 1 ? true : false );
		TutorialManager.Instance.SetKickOffWin = true;
	}
}
