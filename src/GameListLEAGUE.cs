/*
 * Game-list entry for the league content. When the league info reply arrives, it stores the data
 * in PVPLeagueManager, switches the main menu to the league list and loads the PVP sub scene under
 * the child named LEAGUE. When loading finishes, it hands itself to that scene. eLeagueStep
 * records whether the league info view or team formation is showing, and AppBackButtonClick
 * chooses its action from it. The object keeps itself registered with AppBackButtonManager while
 * the league content is open.
 */
using UnityEngine;

public class GameListLEAGUE : GameList 
{
	public GameObject	GameListObject;

	private enum eSTEP
	{
		LEAGUEINFO,
		TEAMFORMATION,
	}

	/// <summary>
	/// Starts as LEAGUEINFO (0); GameListLEAGUEInfo sets it to 1 (TEAMFORMATION) after a match
	/// target is chosen.
	/// </summary>
	eSTEP eLeagueStep;

	protected override eCONTENT ContentType
	{
		get{ return eCONTENT.LEAGUE; }
	}

	//서버에게 정보를 받았다
	public void OnRecv_SC_GalaxyInfo(SC_GalaxyInfo msg)
	{
		// Deregistering before doing the work means each request is answered by this handler once.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_INFO, this);

		Singleton<PVPLeagueManager>.Instance.SetPVPLeagueInfo(msg);		


		MenuMain.instance.SetGameList(eCONTENT.LEAGUE, null, eCHAPTER.NOTHING, false);
		MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().ParentBG.gameObject.SetActive(false);

		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PVP, MenuMain.instance.gameList.transform.Find(eCONTENT.LEAGUE.ToString()), LoadCompletePVPScene);
	
		eLeagueStep = eSTEP.LEAGUEINFO;

		// The IsHaveObject check keeps repeated entries from adding this object to the back-button
		// list twice.
		if( AppBackButtonManager.Instance.IsHaveObject(this) == false)
			AppBackButtonManager.Instance.AddObject(this);
	}

	void LoadCompletePVPScene(SubScene SubSceneMono)
	{
		// Direct cast, so a PVP sub scene of another type throws InvalidCastException.
		SubScene_PVP PVPScene = (SubScene_PVP)SubSceneMono;
		PVPScene.SetPVPLeagueInfoScene(this);
	}
	
	public override void SetGameList (Chapter ChapterData, eCHAPTER eChapterType, bool bNewChapter = false)
	{
		if( AppBackButtonManager.Instance.IsHaveObject(this) == false)
			AppBackButtonManager.Instance.AddObject(this);
	}

	public override void MainBackBtnClick()
	{
		// Coming back from team formation closes that view and then repeats the entry path: league
		// list, hidden parent background, and a reload of the PVP scene.
		MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);	// 해체.
		MenuMain.instance.SetGameList(eCONTENT.LEAGUE, null, eCHAPTER.NOTHING, false);
		MenuMain.instance.SetShowParentBackGround(true);
		MenuMain.instance.subContentsMenuBg.SetActive(true);

		MenuMain.instance.subContentsMenuBg.GetComponent<SubContentsMenuBackground>().ParentBG.gameObject.SetActive(false);

		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PVP, MenuMain.instance.gameList.transform.Find(eCONTENT.LEAGUE.ToString()), LoadCompletePVPScene);

		eLeagueStep = eSTEP.LEAGUEINFO;
	}

	public void SetLeagueStep(int nStep)
	{
		// No range check: 0 maps to LEAGUEINFO, 1 to TEAMFORMATION, and other values match neither
		// branch of AppBackButtonClick.
		eLeagueStep = (eSTEP)nStep;
	}

	protected override void ExcuteContentNothing()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		
	}

	public void AppBackButtonClick()
	{
		if( eLeagueStep == eSTEP.LEAGUEINFO )
		{
			// In the info step, back goes to the loaded scene's GameListLEAGUEInfo.BackBtnClick;
			// nothing happens if the scene is not loaded.
			SubScene_PVP pvp = (SubScene_PVP)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
			if ( pvp != null )
				pvp.GetComponent<GameListLEAGUEInfo>().BackBtnClick();
		}
		
		else if( eLeagueStep == eSTEP.TEAMFORMATION )
		{
			MainBackBtnClick();
		}

		// Waiting is cleared on every path, including a step that matched neither branch.
		AppBackButtonManager.Instance.Waiting = false;
	}
}
