/*
 * Passes SetPossibleBG a fixed centre (415, -238, -1) and the shared 120 by 120 command size.
 */
using UnityEngine;

public class TT_Command_Pass : TT_Common
{
public override void StartScript()
	{
		Vector3 CenterPos = new Vector3( 415, -238, -1 );
		TutorialManager.Instance.SetPossibleBG( CenterPos, c_fCommandWidth, c_fCommandHeight );
	}
}
