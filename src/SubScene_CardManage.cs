/*
 * Marks LoadSceneManager as being in the card-manage state while this sub-scene is shown. On
 * unload it tears down CardManageMain, restores MAIN and calls MenuMain.OnComeBack.
 */
using UnityEngine;

public class SubScene_CardManage : SubScene 
{
	public CardManageMain m_CardManageMain;

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.CARDMANAGE; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		LoadSceneManager.Instance.eLoadScene = eSCENE.MAIN_CARDMANAGE;

		// Start에서 대부분 가로 위치가 불러지는 문제 발생
		if(m_CardManageMain.IsStarted)
			m_CardManageMain.Start();
	}

	public override void OnUnload ()
	{
		// The card panel unloads before the base unload and before the scene state goes back to
		// MAIN.
		m_CardManageMain.OnUnload();

		base.OnUnload();

		LoadSceneManager.Instance.eLoadScene = eSCENE.MAIN;

		// OnShow / OnUnload 처리
		if(MenuMain.instance != null)
		{
			MenuMain.instance.OnComeBack();
		}
	}

	public void SetPVPTeamFormatiton()
	{
		// Passes the fixed index 5 to the formation tab.
		m_CardManageMain.m_FormationTap.GetComponent<FormationTap>().SetShowTeamformation(5);
	}
}
