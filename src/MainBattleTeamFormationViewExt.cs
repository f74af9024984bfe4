/*
 * Null-tolerant extension methods route team formation, PVP and game-start requests to a
 * MainBattleTeamFormationView. When the view exists the call goes straight to it. When the view is
 * null, the same call is stored as a lambda in SubScene_TeamPreview.OpenFunc and the TEAM_PREVIEW
 * subscene is loaded under the main scene root. Closing is the exception and never loads anything.
 */
using UnityEngine;

public static class MainBattleTeamFormationViewExt
{
	//팀 구성 화면으로 이동
    public static void SetViewSafe(
        this MainBattleTeamFormationView view,
        eCONTENT gameType,
        eCHAPTER ChapterType,
        Chapter chapter,
        Match match,
        FriendInfo friend,
        TeamFormation team = null,
        bool isForCreateAllStarMatch = false)
    {
        if (view != null)
        {
            view.SetView(
                gameType,
                ChapterType,
                chapter,
                match,
                friend,
                team,
                isForCreateAllStarMatch);
            // Returning here keeps the OpenFunc assignment and the subscene load for the null case
            // only.
            return;
        }

        // The lambda captures all seven arguments, including the optional team and all-star flag,
        // so the deferred call matches a direct one.
        SubScene_TeamPreview.OpenFunc = (v) =>
        {
            v.SetView(
                gameType,
                ChapterType,
                chapter,
                match,
                friend,
                team,
                isForCreateAllStarMatch);
        };

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, MenuMain.instance.MainSceneRootTrans);
    }

	//PVP 팀 선택 화면으로 가기
    public static void SetPVPViewSafe(this MainBattleTeamFormationView view)
    {
        if (view != null)
        {
            view.SetPVPView();
            return;
        }

        SubScene_TeamPreview.OpenFunc = (v) => v.SetPVPView();

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, MenuMain.instance.MainSceneRootTrans);
    }

    public static void setCloseSafe(this MainBattleTeamFormationView view)
    {
        // Unlike the other wrappers, a missing or already closed view simply means nothing
        // happens.
        if (view != null && view.IsOpen)
            view.setClose();
    }

    public static void OnGameStartSafe(this MainBattleTeamFormationView view)
    {
        if (view != null)
        {
            view.OnGameStart();
            return;
        }

        SubScene_TeamPreview.OpenFunc = (v) => v.OnGameStart();

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.TEAM_PREVIEW, MenuMain.instance.MainSceneRootTrans);
    }
}
