/*
 * Completes a long pass. Awake finds the receiver's BattleCard, flags its pass attack boost and
 * plays the ball landing animation. When that finishes, EndLongPassPutGround computes the pass
 * bonus, adds ATB to the receiver and makes it the ball owner. It then clears the pass fields,
 * zooms out, rebuilds the action order and switches to STATE_FIGHT.
 */
using UnityEngine;

public class BattleState_LongPassMoveEnd : BattleState
{
  //===============================================================================
  void Awake()
  {
    // The receiver is looked up among the ball owner's cards using the Card stored by
    // BattleState_LongPassMove.
    BattlePlayManager.Instance.PassReceiveCard = CardPanelManager.Instance.GetBattleCard(BattlePlayManager.Instance.BallOwnCard.m_Owner,
                                                                                        BattlePlayManager.Instance.LongPassReceiveCard);

    BattlePlayManager.Instance.PassReceiveCard.m_CardInfo.IncATKBySkillPass = true;
    CardPanelManager.Instance.SetPlayLongPassPutGround(BattlePlayManager.Instance.PassReceiveCard.transform.localPosition, EndLongPassPutGround);
    BattlePlayManager.Instance.PassReceiveCard.SetLongPassReceiveBall();
    CSoundManager.Instance.PlaySound("snd_match_pass_part2");

    BattlePanelManager.Instance.ShowMiniMap(false, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition);
  }

  void EndLongPassPutGround()
  {
    BattleCard t_receiverCard = BattlePlayManager.Instance.PassReceiveCard;

    int t_pass = BattlePlayManager.Instance.LongPassCard.PASS;
    int t_incAG = BattlePlayManager.Instance.GetIncAGByPass(BattlePlayManager.Instance.LongPassCard);
    // All three bonuses are based on the passer's unmodified stats, and the casts truncate them.
    // For example, PASS 100 × 0.2 = 20, TEC 50 × 0.1 = 5, and 100 × 0.1 = 10, which gives t_pass =
    // 135.
    int t_passATK = (int)((float)BattlePlayManager.Instance.LongPassCard.PASS * t_receiverCard.m_CardInfo.IncATKByRateATKByPass);
    int t_techATK = (int)((float)BattlePlayManager.Instance.LongPassCard.TEC * t_receiverCard.m_CardInfo.IncATKByRateTECByPass);
    int t_rateATK = (int)((float)t_pass * t_receiverCard.m_CardInfo.RateByPassEffect);

    t_pass += t_passATK;
    t_pass += t_techATK;
    t_pass += t_rateATK;

    // ATB gain and attack boost are applied before UpdateATB, so the display shows the new values.
    t_receiverCard.m_CardInfo.ATB += t_incAG;
    t_receiverCard.m_CardInfo.IncATKByPass = t_pass;
    t_receiverCard.ShowPassEffect(t_incAG, t_pass);
    t_receiverCard.UpdateATB();
    
    BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.PassReceiveCard);

    // Cleared only after every read above, so the next pass starts with empty fields.
    BattlePlayManager.Instance.PassReceiveCard = null;
    BattlePlayManager.Instance.LongPassCard = null;
    BattlePlayManager.Instance.LongPassReceiveCard = null;

    BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
    // The action order is rebuilt while the new ball owner's Priority is one higher. It is
    // restored straight afterwards, so only this rebuild sees the raised value.
    BattlePlayManager.Instance.BallOwnCard.m_CardInfo.Priority++;
    CardPanelManager.Instance.SetActionOrderList();
    BattlePlayManager.Instance.BallOwnCard.m_CardInfo.Priority--;

    BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_FIGHT);
  }
}
