/*
 * Runs one AI turn for the acting battle card. StartAI stores the card in the card panel and in
 * m_ActionCard, then waits on the base coroutine. StartAttack and both overrides read
 * m_ActionCard. StartAttack tries a fixed chain of deciders, and the first one that acts ends the
 * turn through CompleteAI. Both overrides press the skill button only when the spirits, ATB and
 * active-condition checks all pass; otherwise they press shoot.
 */
using UnityEngine;
using System.Collections;

public class BattleAI_SPD : BattleAI
{
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Both assignments happen before the base coroutine starts, so base logic and StartAttack see
    /// this card as the acting one.
    /// </summary>
    protected override IEnumerator StartAI(BattleCard ActionCard)
    {
        CardPanelManager.Instance.m_BattleActionCard = ActionCard;

        //이 타입의 유저는 볼과 관계없이 공격을 발동하는 경우가 많기 때문에 볼보유여부에 따른 유저정보를 기억하지 않는다
        m_ActionCard = ActionCard;

        // Yielding the started coroutine keeps this coroutine running until the base routine has
        // finished.
        yield return StartCoroutine(base.StartAI(m_ActionCard));
    }

    /// <summary>
    /// Deciders run in order: base AI, the forward-with-pass-bonus skill check, ShootAI1, base
    /// shoot AI, ShootAI2, exception attack or steal, then attack or steal by ball owner. Every
    /// branch that acts calls CompleteAI and returns at once.
    /// </summary>
    protected override void StartAttack()
    {
        if(BattleBaseAI())
        {
            CompleteAI();
            return;
        }

        // Comparing the ball holder's owner with AIPlayer tells whether the AI side holds the
        // ball.
        User BallOwnUser = BattlePlayManager.Instance.BallOwnCard.m_Owner;

        //내 스트라이커면
        if(BallOwnUser == AIPlayer &&
            m_ActionCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW &&
            m_ActionCard.m_CardInfo.IncATKByPass > 0)     //ghost pass bonus
        {
            if(m_ActionCard.m_CardInfo.data.ActiveSkill != null)
            {
                float CurrHPPer = m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100.0f;

                if(m_ActionCard.m_CardInfo.data.CharInfo.Ch_Type == eChType.BAL && CurrHPPer < 70.0f)       //볼타입인 경우에 HP가 70% 미만이면 여기서 더 진행하지 않는다.
                    return;

                // Each check runs only if the previous one passed. A failure at any step falls
                // through to a plain shot.
                bool IsValidSkill = m_ActionCard.IsValidSkillSpirits();

                if(IsValidSkill)
                    IsValidSkill = m_ActionCard.m_CardInfo.IsValidSkillATB();

                if(IsValidSkill)
                    IsValidSkill = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);                

                if(IsValidSkill)
                {
                    // The skill is used whether it targets self, enemy or area, since no target
                    // type is checked here.
                    m_ActionCard.SkillBtnClick();
                }
                else
                {
                    m_ActionCard.ShootBtnClick();
                }
            }
            else
            {
                m_ActionCard.ShootBtnClick();
            }

            CompleteAI();

            return;
        }

        // Unlike the block above, this checks AIPlayer's position instead of the acting card
        // owner's position, and it always shoots.
        if(ShootAI1())            //패스받은 스트라이커인 경우에 보통 사격하도록
        {
            CompleteAI();
            return;
        }

        if(BattleBaseShootAI1())
        {
            CompleteAI();
            return;
        }

        // Reached only when the deterministic shoot checks did not act.
        if(ShootAI2())            //보통확률로 사격하도록
        {
            CompleteAI();
            return;
        }

        if(ExceptionAttackSteal())
        {
            CompleteAI();
            return;
        }

        Debug.Log("AttackORStealAI");
        // The AI side attacks when it holds the ball and tries to steal when the opponent holds
        // it.
        if(BallOwnUser == AIPlayer)
        {
            if(BattleBaseAttackAI())
            {
                CompleteAI();
                return;
            }
        }
        else
        {
            if(BattleBaseStealAI())
            {
                CompleteAI();
                return;
            }
        }

        // Closes the turn even when no decider acted.
        CompleteAI();
    }

    /// <summary>
    /// Every path presses either the skill or the shoot button, so this always returns true. A card
    /// without an active skill goes straight to shooting.
    /// </summary>
    protected override bool PrevBattleBaseAIShoot()
    {
        if(m_ActionCard.m_CardInfo.data.ActiveSkill != null)
        {
            bool IsValidSkill = m_ActionCard.IsValidSkillSpirits();

            if(IsValidSkill)
                IsValidSkill = m_ActionCard.m_CardInfo.IsValidSkillATB();

            if(IsValidSkill)
                IsValidSkill = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);

            int KickOffFirstCount = m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0);
            float ShootFirstProbability = m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0) * 20.0f / 100.0f - c_fStartAttackDelay;
            bool result = Util.IsSuccessProbability(100, (int)(ShootFirstProbability * 100.0f));

            if(TutorialManager.CreateInstance)        //튜토리얼인 경우에 반드시 시전
                result = true;

            bool Buff = false;
            eSKTARGET TargetSection = (eSKTARGET)m_ActionCard.m_CardInfo.data.ActiveSkill.Sk_Target_Section;
            if(TargetSection == eSKTARGET.SK_Tar_EnemyTarget || TargetSection == eSKTARGET.SK_Tar_OwnerTarget)
                Buff = true;

            // IsValidSkill alone decides the outcome here.
            if(IsValidSkill)
            {
                if(Buff)
                {
                    m_ActionCard.SkillBtnClick();
                }
                else
                {
                    m_ActionCard.SkillBtnClick();
                }
                return true;
            }
            else
            {
                m_ActionCard.ShootBtnClick();
                return true;
            }
        }
        else
        {
            m_ActionCard.ShootBtnClick();
            return true;
        }
    }

    /// <summary>
    /// A forward always acts and returns true, using skill if valid and shoot otherwise. Other
    /// positions defer to the base version and return its result.
    /// </summary>
    protected override bool PrevSkillReceiveBallBattleBaseAI()
    {
        int CurrHPPer = (int)(m_ActionCard.m_CardInfo.HP / m_ActionCard.m_CardInfo.MaxHP * 100.0f);

        if(m_ActionCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
        {
            if(m_ActionCard.m_CardInfo.data.ActiveSkill != null)
            {
                bool IsValidSkill = m_ActionCard.IsValidSkillSpirits();

                if(IsValidSkill)
                    IsValidSkill = m_ActionCard.m_CardInfo.IsValidSkillATB();

                if(IsValidSkill)
                    IsValidSkill = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);          

                int KickOffFirstCount = m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0);
                float ShootFirstProbability = m_ActionCard.m_CardInfo.GetSpecializeSkillLv(0) * 20.0f / 100.0f - c_fStartAttackDelay;
                bool result = Util.IsSuccessProbability(100, (int)(ShootFirstProbability * 100.0f));

                if(TutorialManager.CreateInstance)        //튜토리얼인 경우에 반드시 시전
                    result = true;

                bool Buff = false;
                eSKTARGET TargetSection = (eSKTARGET)m_ActionCard.m_CardInfo.data.ActiveSkill.Sk_Target_Section;
                if(TargetSection == eSKTARGET.SK_Tar_EnemyTarget || TargetSection == eSKTARGET.SK_Tar_OwnerTarget)
                    Buff = true;

                if(IsValidSkill)
                {
                    if(Buff)
                    {
                        m_ActionCard.SkillBtnClick();
                    }
                    else
                    {
                        m_ActionCard.SkillBtnClick();
                    }
                    return true;
                }
                else
                {
                    m_ActionCard.ShootBtnClick();
                    return true;
                }
            }
            else
            {
                m_ActionCard.ShootBtnClick();
                return true;
            }
        }
        else
        {
            // Reached only for non-forward positions.
            if(base.PrevSkillReceiveBallBattleBaseAI())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shoots whenever the AI holds the ball as a forward with a positive pass attack bonus. It
    /// does not roll a chance.
    /// </summary>
    bool ShootAI1()
    {
        User BallOwnUser = BattlePlayManager.Instance.BallOwnCard.m_Owner;

        //내 스트라이커면
        if(BallOwnUser == AIPlayer && AIPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW &&
            m_ActionCard.m_CardInfo.IncATKByPass > 0)     //ghost pass bonus
        {
            m_ActionCard.ShootBtnClick();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Has the same holder and position test as ShootAI1 but no bonus requirement. It shoots only
    /// if Util.IsSuccessProbability passes with arguments 100 and 50.
    /// </summary>
    bool ShootAI2()
    {
        User BallOwnUser = BattlePlayManager.Instance.BallOwnCard.m_Owner;

        //내 스트라이커면
        if(BallOwnUser == AIPlayer && AIPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW && Util.IsSuccessProbability(100, 50))
        {        
            m_ActionCard.ShootBtnClick();
            return true;
        }

        return false;
    }
}
