/*
 * Ends a stage. Awake compares the two scores to set WIN, DRAW or LOSE, picks the MVP, and awards
 * match and time points to both sides. Start builds one completion request by content type, saves
 * it through MatchManager.SaveFailMatchComplete and then sends it. After that it closes the menu
 * popup, may save the auto-AI setting and shows the result popup.
 */
using UnityEngine;

public class BattleState_StageEnd : BattleState
{
  //Class Constant
  const float c_fShowTime = 1f;

  //===============================================================================
  void Awake()
  {
    CBattleGameContent t_userGameContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
    CBattleGameContent t_rivalGameContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

    // Examples: 3–1 gives WIN, 2–2 gives DRAW, 1–2 gives LOSE.
    if (t_userGameContent.Score > t_rivalGameContent.Score)
    {
      BattlePlayManager.Instance.StageResult = eSTAGERESULT.WIN;
    }
    else if (t_userGameContent.Score == t_rivalGameContent.Score)
    {
      BattlePlayManager.Instance.StageResult = eSTAGERESULT.DRAW;
    }
    else
    {
      BattlePlayManager.Instance.StageResult = eSTAGERESULT.LOSE;
    }

    //-------------------------------------
    // MVP
    //---------------------------------------
    BattlePlayManager.Instance.SetMVPCardAndPoint();

    //-------------------------------------
    // Point
    //---------------------------------------
    bool isWinOrDraw = (t_userGameContent.Score >= t_rivalGameContent.Score) ? true : false;

    // A user who lost still counts as win-or-draw when the user is the MVP. The rival always gets
    // the opposite flag, so exactly one side is scored as winning. For example, a 1–2 loss with a
    // user MVP gives the user true and the rival false.
    if (!isWinOrDraw && Singleton<BattleInfo>.Instance.UserPlayer == BattlePlayManager.Instance.MVPUser)
    {
      isWinOrDraw = true;
    }

    bool isUserMVPEUU = (Singleton<BattleInfo>.Instance.BattleMatch is RMatch) ? false : true;

    // Match points are set for each side before its time points: first the user, then the rival.
    BattlePlayManager.Instance.SetMatchPlayerPoint(t_userGameContent, Singleton<BattleInfo>.Instance.UserPlayer, isWinOrDraw);
    BattlePlayManager.Instance.SetTimePoint(t_userGameContent);
    BattlePlayManager.Instance.SetMatchPlayerPoint(t_rivalGameContent, Singleton<BattleInfo>.Instance.RivalPlayer, !isWinOrDraw);
    BattlePlayManager.Instance.SetTimePoint(t_rivalGameContent);

    BackBarPanelManager.Instance.HideAuto();
    BackBarPanelManager.Instance.HideMenu();
  }

  //===============================================================================
  void Start()
  {
    // Called before the new request is saved, so the save and send below work from a freshly reset
    // state.
    Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

    CBattleGameContent t_userGameContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
    CBattleGameContent t_rivalGameContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

    //-------------------------------
    // Step1. COLOSSUEM (Send Request Protocol)
    //---------------------------------
    if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM
      && (Singleton<BattleInfo>.Instance.BattleMatch is CMatch || Singleton<BattleInfo>.Instance.BattleMatch is RMatch))
    {
        // Colosseum Complete
        CS_ColosseumComplete match = new CS_ColosseumComplete();
        // Taken only for COLOSSEUM battles whose match is a CMatch or RMatch. Other colosseum
        // matches fall through to the generic CS_MatchComplete branch.
        match.match_id = Singleton<ColosseumManager>.Instance.BattleMatchId;
        match.point = t_userGameContent.Score;
        match.lose_point = t_rivalGameContent.Score;
        match.score = BattlePlayManager.Instance.GetMatchTotalPoint(t_userGameContent);
        match.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;
        // The selected team index is sent 0-based; for example, 1 becomes 0. In an unchecked
        // context, an index of 0 would become 255.
        match.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);

        Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.COLOSSEUM, match);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(match);
    }
    //-------------------------------
    // Step2. League (Send Request Protocol)
    //---------------------------------
    else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
    {
      // Galaxy Match Complete
      CS_GalaxyMatchComplete req = new CS_GalaxyMatchComplete();

      // 1 for a win, and 2 for both a draw and a loss.
      req.result = (byte)((t_userGameContent.Score > t_rivalGameContent.Score) ? 1 : 2);
      req.target_sid = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo().sid;
      req.match_score = BattlePlayManager.Instance.GetMatchTotalPoint(t_userGameContent);
      req.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;

      Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.GALAXYMATCH, req);
      SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);

      // The last played partner is cleared only after a league match.
      Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
    }
    //-------------------------------
    // Step3. MATCH (Send Request Protocol)
    //---------------------------------
    else
    {
      // MatchComplete
      CS_MatchComplete match = new CS_MatchComplete();
      match.match_id = Singleton<BattleInfo>.Instance.BattleMatch.match_id;
      // Scores are cast to byte, so in an unchecked context a value above 255 wraps.
      match.point = (byte)t_userGameContent.Score;
      match.lose_point = (byte)t_rivalGameContent.Score;
      match.score = (uint)BattlePlayManager.Instance.GetMatchTotalPoint(t_userGameContent);
      match.first_score = (uint)Singleton<BattleInfo>.Instance.UserPlayer.GetHighPointCard().Point;
      match.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);
      // Counts as MVP only when the MVP user is a Player instance.
      match.ismvp = (byte)((BattlePlayManager.Instance.MVPUser is Player) ? 1 : 0);
      match.isletha_finish = (byte)((BattlePlayManager.Instance.UseSkill) ? 1 : 0);
      // Marked as a speed game when the battle ended within 10 rounds.
      match.isspeedgame = (byte)((BattlePlayManager.Instance.Round <= 10) ? 1 : 0);

        Singleton<MatchManager>.Instance.SaveFailMatchComplete(eFAILMATCH.MATCH, match);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(match);
    }

    //-------------------------------------
    // Panel Hide
    //---------------------------------------
    if (PopupPanelManager.Instance.CreatedObjectMenu && PopupPanelManager.Instance.IsShowMenuPopup())
    {
      // The menu popup is hidden and its object destroyed only when it was created and is
      // currently showing.
      PopupPanelManager.Instance.ShowMenuPopup(false);
      Destroy(PopupPanelManager.Instance.TransformMenu.gameObject);
    }

    // The auto-AI setting is saved for every content type except LEAGUE and NORMAL content in a
    // NORMAL chapter.
    if (Singleton<BattleInfo>.Instance.m_eContentType != eCONTENT.LEAGUE
      && !(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.NORMAL && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.NORMAL))
    {
        // 경기가 끝나면 유저의 setting 값 저장.
        BattleAutoAIManager.Instance.SaveAutoAI();
    }
    BattlePanelManager.Instance.HideMinimap();
    PopupPanelManager.Instance.ShowResultPopup(true);
    PopupPanelManager.Instance.ShowBattleCardInfoPopup(false);
  }
}
