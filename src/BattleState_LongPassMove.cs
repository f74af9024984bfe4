/*
 * Starts a long pass. It moves the ball owner to the long-pass line and the opponent to the
 * matching enemy line, then picks a receiver from the ball owner's cards on that line. It stores
 * the passer and receiver in BattlePlayManager, zooms toward the receiver's slot and moves every
 * card out. SetMoveInCardByLongPass is the second half: it rebuilds the card objects, brings them
 * back in and recreates both AIs. The zoom callback EndLongPassLineMove has no body.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleState_LongPassMove : BattleState
{
  //===============================================================================
  void Awake()
  {
    User ballOwner = BattlePlayManager.Instance.BallOwnCard.m_Owner;
    User receiveDummy = BattlePlayManager.Instance.GetLongPassEnemy(BattlePlayManager.Instance.BallOwnCard.m_Owner);

    eBATTLEPLAY_POSITION longPassLine = BattlePlayManager.Instance.GetLongPassLine(BattlePlayManager.Instance.BallOwnCard);
    eBATTLEPLAY_POSITION longPassLineEnemy = BattlePlayManager.Instance.GetLongPassLineEnemy(longPassLine);

    // Read before the positions change so the mini map can show the move from the old line to the
    // new one.
    eBATTLEPLAY_POSITION prevPosition = Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition;

    ballOwner.m_CurrentPosition = longPassLine;
    receiveDummy.m_CurrentPosition = longPassLineEnemy;

    BattlePanelManager.Instance.ShowMiniMap(true, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, prevPosition);

    int t_formationCount = ballOwner.GetFormationCardCont(longPassLine);
    // The card index where the target line starts is taken from the total count of the line before
    // it (enum value minus one). The scan below covers t_idxStart through t_idxStart +
    // t_formationCount - 1.
    int t_idxStart = ballOwner.GetFormationTotalCount((eBATTLEPLAY_POSITION)(longPassLine - 1));

    //-------------------------------
    // Step1. Search Long Pass Target Mathcup (Dummy) (ATB max)
    //---------------------------------
    Card longPassReceiveCard = null;
    int longPassReceiveCardATB = 0;
    int longPasssReceiveCardIdx = 0;
    eDETAILPOS detailPos = eDETAILPOS.CENTER;
    for (int i = 0; i < t_formationCount; i++)
    {
      Card t_currentCard = ballOwner.GetCard(t_idxStart + i);

      // Keeps the alive, non-blacked-out card with the highest ATB. Because of `<=`, ties go to
      // the later card. For example, ATBs of 5, 7 and 7 pick i = 2. Since the best starts at 0,
      // any qualifying card with ATB of 0 or more can win.
      if (longPassReceiveCardATB <= t_currentCard.ATB && t_currentCard.IsAlive() && !t_currentCard.IsBlackOut())
      {
        longPassReceiveCard = t_currentCard;
        longPassReceiveCardATB = t_currentCard.ATB;
        longPasssReceiveCardIdx = i;
        detailPos = CardPanelManager.Instance.GetDetailPos(longPasssReceiveCardIdx, t_formationCount);
      }
    }
    
    //-------------------------------
    // Step2. If No MatchUp, Search Idx 1 Card (The most high level)
    //---------------------------------
    if (longPassReceiveCard == null)
    {
      // Fallback when no card qualified: the card at offset 1 on the line is used. It is revived
      // to its respawn HP if its HP is 0 or below, and its ATB is set to 1.
      Card t_currentCard = ballOwner.GetCard(t_idxStart + 1);
      if (t_currentCard.HP <= 0)
      {
        t_currentCard.HP = BattlePlayManager.Instance.GetRespawnHP(t_currentCard);
      }
      t_currentCard.ATB = 1;

      longPassReceiveCard = t_currentCard;
      longPassReceiveCardATB = t_currentCard.ATB;
      longPasssReceiveCardIdx = 1;
      detailPos = CardPanelManager.Instance.GetDetailPos(longPasssReceiveCardIdx, t_formationCount);
    }

    // LongPassMoveEnd reads these fields to finish the pass and clears them afterwards.
    BattlePlayManager.Instance.LongPassCard = BattlePlayManager.Instance.BallOwnCard.m_CardInfo;
    BattlePlayManager.Instance.LongPassReceiveCard = longPassReceiveCard;

    eCARDPLAYERINDEX playerIdx = ((ballOwner == Singleton<BattleInfo>.Instance.UserPlayer) ? eCARDPLAYERINDEX.IDX_USER : eCARDPLAYERINDEX.IDX_RIVAL);
    // The receiver's on-screen slot comes from the side, its index within the line, the line size
    // and the detail position picked above. The camera zooms to that point.
    float firstPosX = CardPanelManager.Instance.GetFirstPosX(playerIdx, t_formationCount);

    Vector3 t_pos = CardPanelManager.Instance.GetCardEnterMovePos(playerIdx, longPasssReceiveCardIdx, t_formationCount, firstPosX, longPassLine, detailPos);
    BattleSceneManager.Instance.LongPassReceiveCardPositionZoomIn(t_pos, EndLongPassLineMove);

    CardPanelManager.Instance.MoveOutByLongPass(Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.MoveOutByLongPass(Singleton<BattleInfo>.Instance.RivalPlayer);

    // Line-Push Effect.
    if (BattlePlayManager.Instance.BallOwnCard.LinePush)
    {
      // A line-pushing ball owner loses its push flag and LINEPUSH status bit and drops out of the
      // action order. Its object is then moved out on its own.
      BattleCard t_linePushCard = BattlePlayManager.Instance.BallOwnCard;
      t_linePushCard.LinePush = false;
      t_linePushCard.m_CardInfo.m_Status &= ~CARDSTATUS.LINEPUSH;
      CardPanelManager.Instance.m_ActionOrderList.Remove(t_linePushCard.m_CardInfo);
      CardPanelManager.Instance.MoveOutByLongPass(t_linePushCard);
    }
    CSoundManager.Instance.PlaySound("snd_match_pass_part1");
  }
  void EndLongPassLineMove(UITweener tween)
  {

  }

  public void SetMoveInCardByLongPass()
  {
      // Reinitializes players and the card list before rebinding objects, so the cards move back
      // in with their new line positions.
      BattlePlayManager.Instance.UpdateInitPlayer();

      CardPanelManager.Instance.InitCardListPosition();

      CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.UserPlayer);
      CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.RivalPlayer);

      Singleton<BattleInfo>.Instance.UserPlayer.AllCardsClearEffectShow();
      CardPanelManager.Instance.MoveInByLongPass(Singleton<BattleInfo>.Instance.UserPlayer);
      CardPanelManager.Instance.MoveInByLongPass(Singleton<BattleInfo>.Instance.RivalPlayer);

      // AI is rebuilt for both players after the cards have moved back in.
      BattleAIManager.Instance.Initialize();
      BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.UserPlayer);
      BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.RivalPlayer);
  }
}
