/*
 * Tutorial steps for the management menu; most are empty TutorialState subclasses. STEP_MANAGER11
 * and STEP_MANAGER12 look up SubScene_Management under MainSceneRoot on every frame or fixed step.
 * The first blocks dragging on the trainer slot button, and the second fits the highlight box to
 * the arrow object. STEP_MANAGER14 jumps to step 227, but only from the main page.
 */
using UnityEngine;
using EZUnitySWF;
using DataTable;

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 관리 설명 및 우편 확인 ")]
public class STEP_MANAGER1 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 편성영입 버튼 설명 ")]
public class STEP_MANAGER10 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 트레이너 초기화")]
public class STEP_MANAGER11 : TutorialState
{
	/// <summary>
	/// Runs every frame, so the slot button's UIDragPanelContents is switched off again for as long
	/// as this step lasts. Only SubScene_Management is null-checked; MainSceneRoot, Management and
	/// the Slot/SlotBtn path must all exist.
	/// </summary>
	void Update ( )
	{
		Transform subSceneMain = TutorialManager.Instance.transform.parent;
		
		// 최상위 부모 찾기.
		Transform managementScene = subSceneMain.Find( "MainSceneRoot" ).Find( "SubScene_Management" );
		
		// 객체가 있으면.
		if ( managementScene != null )
		{
			ManagementMain mngMain = managementScene.Find( "Management" ).GetComponent<ManagementMain>();
			mngMain.m_TrainerSlot.transform.Find( "Slot" ).Find( "SlotBtn" ).GetComponent<UIDragPanelContents>( ).enabled = false;
		}
	}
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 트레이너 본부 ")]
public class STEP_MANAGER12 : TutorialState
{
	/// <summary>
	/// Recomputed on every fixed step, so the highlight follows the arrow's current local position.
	/// </summary>
	void FixedUpdate()
	{
		Transform subSceneMain = TutorialManager.Instance.transform.parent;
		
		// 최상위 부모 찾기.
		Transform managementScene = subSceneMain.Find( "MainSceneRoot" ).Find( "SubScene_Management" );
		
		// 객체가 없으면.
		if ( managementScene == null )
		{
			// A 0 by 0 box at the origin is the same call STEP_EVENTMATCH1 makes to hide the
			// background box.
			TutorialManager.Instance.SetPossibleBG( Vector3.zero, 0, 0 );
			return;
		}

		// The TT_Arrow object must exist here, since it is not null-checked. The highlight is
		// placed at its local position with 110 for both size arguments.
		GameObject obj = TutorialManager.Instance.GetObject( "TT_Arrow" );
		Vector3 vecPos = obj.transform.localPosition;
		
		TutorialManager.Instance.SetPossibleBG ( vecPos, 110f, 110f );
	}
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 트레이너의당인 ")]
public class STEP_MANAGER13 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 트레이너 본부 가기")]
public class STEP_MANAGER14 : TutorialState
{
	void Awake()
	{		
		// 연속해서 진행되는 것을 방지하고자 메인 이외의 화면에서는 사용하지 않는다.
		if ( MenuMain.instance.CurPage == eMAINPAGE.MAIN )
		{	
			TutorialManager.Instance.SetTutorialStep ( 227 );
		}
	}
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 트레이너 성장 설명 ")]
public class STEP_MANAGER15 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 각각의 트리에서 추가로 강화 가능 ")]
public class STEP_MANAGER16 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 각각의 트레이너분야 강화하기 ")]
public class STEP_MANAGER17 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 초기화 버튼 설명 ")]
public class STEP_MANAGER18 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 초기화 실행")]
public class STEP_MANAGER19 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 닫기 ")]
public class STEP_MANAGER20 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 클럽하우스 입장하기 ")]
public class STEP_MANAGER21 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 클럽하우스 ")]
public class STEP_MANAGER22 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 팀편성 ")]
public class STEP_MANAGER23 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 드래그하여 이동하기 ")]
public class STEP_MANAGER24 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 저장버튼 ")]
public class STEP_MANAGER25 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 팀편성 완료 ")]
public class STEP_MANAGER26 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 관리 메뉴 설명 ")]
public class STEP_MANAGER4 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 우편함 누르기 ")]
public class STEP_MANAGER5 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 우편함 창 설명 ")]
public class STEP_MANAGER6 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 우편함에서 보상 받기 ")]
public class STEP_MANAGER7 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 일괄 수령 ")]
public class STEP_MANAGER7_1 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 우편함 시선 분산 지우기 ")]
public class STEP_MANAGER8 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("관리 단계설명 - 편성영입 버튼 확인 ")]
public class STEP_MANAGER9 : TutorialState
{
}
