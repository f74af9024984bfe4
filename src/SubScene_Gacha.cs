/*
 * Marks LoadSceneManager as being in the gacha state on load. The panel's Start is rerun only
 * while GachaScenePanel.Instance exists. On unload it tears the panel down, restores MAIN and
 * calls MenuMain.OnComeBack.
 */
using UnityEngine;

public class SubScene_Gacha : SubScene 
{
	public GachaScenePanel m_GachaScenePanel;


	public override eSUBSCENE eSubScne { get { return eSUBSCENE.GACHA; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		LoadSceneManager.Instance.eLoadScene = eSCENE.MAIN_GACHA;

		// Start에서 대부분 가로 위치가 불러지는 문제 발생
		if(GachaScenePanel.Instance != null)
			m_GachaScenePanel.Start();
	}

	public override void OnUnload ()
	{
		// Panel teardown runs before the base unload.
		m_GachaScenePanel.OnUnload();

		base.OnUnload();

		LoadSceneManager.Instance.eLoadScene = eSCENE.MAIN;

		// OnShow / OnUnload 처리
		if(MenuMain.instance != null)
		{
			MenuMain.instance.OnComeBack();
		}
	}
}
