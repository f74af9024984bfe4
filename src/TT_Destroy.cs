/*
 * Destroys the object named by the step's first text value, if found, first renaming it with a
 * "(Delete)" suffix, since Destroy only finishes at frame end.
 */
using UnityEngine;

public class TT_Destroy : TT_Common
{
	public override void StartScript()
	{
		string strDeleteName = m_TutorialData.TT_TValue1;
		GameObject objDeleteGame = TutorialManager.Instance.GetObject( strDeleteName );
		if( objDeleteGame != null)
		{
			objDeleteGame.name = objDeleteGame.name + "(Delete)";
			GameObject.Destroy( objDeleteGame );
		}
	}
}
