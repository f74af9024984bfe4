/*
 * Tutorial steps for the gacha screen, mostly empty TutorialState subclasses. STEP_GACHA4 opens
 * the gacha subscene from the main scene, and STEP_GACHA8 jumps to step 275 from the main scene.
 * STEP_GACHA8_1 advances to the next step as soon as it wakes.
 */
using UnityEngine;
using EZUnitySWF;

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 가챠 설명 ")]
public class STEP_GACHA1 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 10연차 설명 ")]
public class STEP_GACHA10 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 가챠보석 설명 ")]
public class STEP_GACHA2 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 챠탄보석 설명 ")]
public class STEP_GACHA3 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 가챠하기")]
public class STEP_GACHA4 : TutorialState
{
	/// <summary>
	/// Acts only in the main scene. It hides the popup menu first, then loads the gacha subscene
	/// under MenuMain's anchor and stops the background music.
	/// </summary>
	void Start()
	{
		if ( LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN ) 
		{	
			MenuMain.instance.SetPopupMenuUnShow( true );
			SubSceneManager.Instance.LoadSubScene( eSUBSCENE.GACHA, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject );
			CSoundManager.Instance.StopBGM();
		}
	}
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 빠른 연속 터치 주의 ")]
public class STEP_GACHA5 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 프라임급 카드 설명 ")]
public class STEP_GACHA6 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 젠픽업 카드 설명 ")]
public class STEP_GACHA7 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 결과 창")]
public class STEP_GACHA8 : TutorialState
{
	/// <summary>
	/// Clears the current tutorial objects before the jump, and only in the main scene; elsewhere
	/// the step is left as is.
	/// </summary>
	void Start()
	{
		if ( LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN ) 
		{	
			TutorialManager.Instance.ClearCurrentObject();	
			TutorialManager.Instance.SetTutorialStep(275);
		}
	}
}

[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 결과 창 인게임 전용")]
public class STEP_GACHA8_1 : TutorialState
{
	void Awake()
	{
		TutorialManager.Instance.SetNextStep();
	}
}
[System.ComponentModel.DescriptionAttribute("가챠 단계설명 - 젠픽업 연출 설명 ")]
public class STEP_GACHA9 : TutorialState
{
}
