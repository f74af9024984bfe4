/*
 * Tutorial steps for the card management formation screen; most are empty TutorialState
 * subclasses. The three with code look up SubScene_CardManage under the TutorialManager's parent
 * transform and stop early when it is missing. STEP_FORMAION13 limits which grid slot can be
 * dragged, and STEP_FORMAION14 turns scrolling off on every fixed step. STEP_FORMAION8 moves the
 * highlight box and arrow onto the starting card on every fixed step.
 */
using UnityEngine;
using EZUnitySWF;

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 포메이션 설명 ")]
public class STEP_FORMAION1 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 코스튬 교체 ")]
public class STEP_FORMAION10 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - MF설명")]
public class STEP_FORMAION11 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 종속 설명")]
public class STEP_FORMAION12 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 드래그 하는 방법")]
public class STEP_FORMAION13 : TutorialState
{	
	void Awake()
	{
		Transform subSceneMain = TutorialManager.Instance.transform.parent;
		
		// 최상위 부모 찾기.
		Transform cardManage = subSceneMain.Find( "SubScene_CardManage" );

		// 객체가 없으면.
		if ( cardManage == null )
		{
			return;
		}

		// Only SubScene_CardManage is checked for null; every later Find along this path must
		// succeed.
		Transform listObj = cardManage.Find ( "CardManagePanel" ).Find ( "FormationTap" ).Find( "TopCtrlsParent" ).Find ( "ScrollPanel" );

		// 특정 열만 드래그 되도록.
		Transform grid = listObj.Find ( "Grid" ).Find ( "1" );

		// Every collider in grid row "1" is turned off, then only MF1's is turned back on, so MF1
		// is the only slot in that row that still takes input. Other rows are not touched.
		foreach ( Transform child in grid )
		{
			if ( child.GetComponent<BoxCollider>() != null )
			{
				child.GetComponent<BoxCollider>().enabled = false;
			}
		}

		grid.Find ( "MF1" ).GetComponent< BoxCollider> ().enabled = true;
	}
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 드래그 하는 방법")]
public class STEP_FORMAION14 : TutorialState
{
	void FixedUpdate()
	{
		// Update 해주는 이유 - 해당 UI의 Grid 중 특정 열만 Drag 가능하도록 
		// Scroll View 부모객체가 Drag 관련 처리를 하게되기 때문에 한 프레임 늦기 때문.
		Transform subSceneMain = TutorialManager.Instance.transform.parent;
		
		// 최상위 부모 찾기.
		Transform cardManage = subSceneMain.Find( "SubScene_CardManage" );

		// 객체가 없으면.
		if ( cardManage == null )
		{
			return;
		}

		Transform listObj = cardManage.Find ( "CardManagePanel" ).Find ( "FormationTap" ).Find( "TopCtrlsParent" ).Find ( "ScrollPanel" );
		listObj.GetComponent<UIDraggablePanel>().enabled = false;
	}
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 드래그 하는 방법")]
public class STEP_FORMAION15 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 드래그 하는 방법")]
public class STEP_FORMAION16 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 리스트에 대한 설명 ")]
public class STEP_FORMAION2 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 상세보기 방법 ")]
public class STEP_FORMAION3 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 상세보기창에서 나가는 방법 ")]
public class STEP_FORMAION4 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 편성하는 방법 ")]
public class STEP_FORMAION5 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 팀편성 방법 ")]
public class STEP_FORMAION6 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 팀장 설명 ")]
public class STEP_FORMAION7 : TutorialState
{
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 팀장 선택 ")]
public class STEP_FORMAION8 : TutorialState
{	
	Transform m_ParentCardList;
	Transform m_ParentScrollGrid;

	/// <summary>
	/// Local position of the target card: the card list panel's position, plus the scroll grid's
	/// position, plus the chosen card's own position.
	/// </summary>
	Vector3   m_ValidPos;

	const int c_nManCardId = 10121;
	const int c_nWomanCardId = 10202;

	/// <summary>
	/// Recomputed on every fixed step. ShowState is switched on or off each time, depending on
	/// whether the card management scene exists.
	/// </summary>
	void FixedUpdate()
	{
		Transform subSceneMain = TutorialManager.Instance.transform.parent;
		
		// 최상위 부모 찾기.
		Transform cardManage = subSceneMain.Find( "SubScene_CardManage" );

		// 객체가 없으면.
		if ( cardManage == null )
		{
			ShowState( false );	
			return;
		}

		ShowState( true );
		cardManage = subSceneMain.Find( "SubScene_CardManage" ).Find( "CardManagePanel" );

		m_ParentCardList	 = cardManage.GetComponent<CardManageMain> ().m_CardListUI.transform;
		m_ParentScrollGrid   = m_ParentCardList.Find ( "ScrollPanel" ).Find ( "Grid" );

		// 카드 리스트목록에서 계산하므로 리스트 패널의 위치는 합산처리.
		m_ValidPos = m_ParentCardList.localPosition + m_ParentScrollGrid.localPosition;

		Vector3 vecAddPos = Vector3.zero;
		// The target is the first active, undeployed card with the wanted id. DefaultCard 2
		// selects c_nWomanCardId, and any other value selects c_nManCardId.
		foreach ( Transform child in m_ParentScrollGrid) 
		{
			CardListUIContent cardContent = child.GetComponent<CardListUIContent>( );
			
			// 비활성화 되어 있으면 패스.
			if( !cardContent.gameObject.activeSelf )
				continue;
			
			// 메이드 카드일때 전사 카드는 패스.
			if ( SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard == 2 &&
				cardContent.CardInfo.CharInfo.Ch_ID != c_nWomanCardId )
			{
				continue;
			}
			// 기본 카드일때 메이드 카드는 패스.
			else if ( SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard != 2 &&
				cardContent.CardInfo.CharInfo.Ch_ID != c_nManCardId )
			{
				continue;
			}
			
			// 편성중인 아이템은 제외.
			if ( !cardContent.IsDeployed )
			{
				vecAddPos = cardContent.transform.localPosition;
				break;
			}
		}

		// If no card matches, vecAddPos stays zero and the highlight lands at the grid's own
		// origin.
		m_ValidPos += vecAddPos;

		TutorialManager.Instance.SetPossibleBG( m_ValidPos );

		// 타KEy에 화살표 찍기.
		GameObject arrowObj = TutorialManager.Instance.GetObject ( "TT_Arrow" );
		if ( arrowObj != null )
		{
			// The arrow takes the highlight's x and y and is shifted 50 units along Vector3.back.
			arrowObj.transform.localPosition = m_ValidPos + Vector3.back * 50;
		}		
	}
}

[System.ComponentModel.DescriptionAttribute("포메이션 단계설명 - 다음 부분 설명 ")]
public class STEP_FORMAION9 : TutorialState
{
}
