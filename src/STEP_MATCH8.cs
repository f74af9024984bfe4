/*
 * On waking, reads the chapter id from the GameList under the menu's NORMAL entry and passes it to
 * MatchManager.SetSaveShowNewLeagueMC.
 */
using UnityEngine;

//---------------------------------------------------------
public class STEP_MATCH8 : TutorialState
{
	//---------------------------------------------------------
	private void Awake()
	{
		int chapterid = MenuMain.instance.gameList.transform.Find( eCONTENT.NORMAL.ToString() ).GetComponent<GameList>().GetChapterId();
		Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC( chapterid );
	}
}
