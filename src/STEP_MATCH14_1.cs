/*
 * In the main scene this makes the same redirect as the other match steps: step 163 when match
 * 10102 info exists, otherwise 132. In the battle scene it instead leaves through the clear
 * popup's home action.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH14_1 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN )
		{
			if( Singleton<MatchManager>.Instance.GetMatchInfo( 10102 ) != null )
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 163 );
			else
				SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep( 132 );
		}
		else if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE  )
        {
            // 클리어팝업창 강제 홈 버튼 클릭
            PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>( ).HomeBtnClick( );
        }
	}

	//---------------------------------------------------------
	public override void ExecuteException()
	{
		// The exception path skips the redirect and advances the tutorial by one step.
		SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
}
