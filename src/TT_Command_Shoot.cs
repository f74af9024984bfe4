/*
 * Passes SetPossibleBG a fixed centre (216, -121, -1) and the shared 120 by 120 command size.
 */
using UnityEngine;

public class TT_Command_Shoot : TT_Common
{
public override void StartScript()
	{
		Vector3 CenterPos = new Vector3( 216, -121, -1 );
		TutorialManager.Instance.SetPossibleBG( CenterPos, c_fCommandWidth, c_fCommandHeight );
	}
}
