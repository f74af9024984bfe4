/*
 * Finds the object named by the step's first text value and marks its name with "(Delete)". It
 * then plays the first TweenPosition beneath it backwards from the start, and destroys the tweened
 * object's parent once the tween finishes.
 */
using UnityEngine;

public class TT_ImgMoveDestroy : TT_Common
{
	public override void StartScript()
	{
		string strDeleteName = m_TutorialData.TT_TValue1;
		GameObject objDeleteGame = TutorialManager.Instance.GetObject( strDeleteName );
		if( objDeleteGame != null)
		{
			objDeleteGame.name = objDeleteGame.name + "(Delete)";

			TweenPosition tweepos = objDeleteGame.GetComponentInChildren<TweenPosition>();
			if( tweepos != null)
			{
				tweepos.Play( false );
				tweepos.Reset();
				tweepos.onFinished = EndMoveDestory;
			}
		}
	}

	void EndMoveDestory(UITweener tween)
	{
		GameObject.Destroy( tween.transform.parent.gameObject);
	}
}
