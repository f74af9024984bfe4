/*
 * Extension methods that open the all-star room panel to join or create a room, whether or not the
 * panel exists yet. When it is null, the same call is stored in SubScene_AllStar.OpenFunc and the
 * all-star sub-scene is loaded under the main scene root.
 */
using UnityEngine;


public static class AllStarRoomPanelExt
{
    public static void OpenForJoinRoomSafe(this AllStarRoomPanel panel, BasicAllStarRoomInfo roomInfo)
    {
        if (panel != null) panel.OpenForJoinRoom(roomInfo);
        else
        {
            SubScene_AllStar.OpenFunc = (p => p.OpenForJoinRoom(roomInfo));
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.ALLSTAR, MenuMain.instance.MainSceneRootTrans);
        }
	}

	public static void OpenForCreateRoomSafe(this AllStarRoomPanel panel, int matchID, int raidLv, bool isHero)
	{
		if (panel != null) panel.OpenForCreateRoom(matchID, raidLv, isHero);
		else
		{
			SubScene_AllStar.OpenFunc = (p => p.OpenForCreateRoom(matchID, raidLv, isHero));
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.ALLSTAR, MenuMain.instance.MainSceneRootTrans);
		}
	}
}
