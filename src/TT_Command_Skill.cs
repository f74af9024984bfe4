/*
 * Passes SetPossibleBG a fixed centre (349, -118, -1) and the shared 120 by 120 command size.
 */
using UnityEngine;

public class TT_Command_Skill : TT_Common
{
	public override void StartScript()
	{
		Vector3 CenterPos = new Vector3( 349, -118, -1 );
		TutorialManager.Instance.SetPossibleBG( CenterPos, c_fCommandWidth, c_fCommandHeight );
	}
}
