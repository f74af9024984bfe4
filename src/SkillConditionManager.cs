/*
 * Decides whether a card skill's effect may apply, through a family of condition classes deriving
 * from SK_Con_Base. A caller first stores the skill, target card, target user and a value with
 * SetCondition, then asks IsValidSkillEffect or the other checks, which read those stored fields.
 * The base answers true to every validity check and false to IsAutoPlayAfterActiveSkill, so
 * subclasses override only the checks they narrow. The pass, shoot and steal conditions load the
 * skill's database record and let any non-ace skill through, while an ace skill needs the target
 * card's current ActionStatus to match.
 */
using UnityEngine;

public class SK_Con_BallOwnCard : SK_Con_Base
{
    /// <summary>
    /// True only when BattlePlayManager reports a card holding the ball and that card's m_CardInfo
    /// equals the stored Target under ==; with no ball owner it returns false.
    /// </summary>
    public override bool IsValidSkillEffect()
    {
        if (BattlePlayManager.Instance.BallOwnCard != null
            && BattlePlayManager.Instance.BallOwnCard.m_CardInfo == Target)
        {
            return true;
        }

        return false;
    }

}

/// <summary>
/// Holds the state every condition reads; SetCondition has to run before any check, otherwise the
/// pass, shoot and steal conditions dereference a null OwnerSkill or Target.
/// </summary>
public class SK_Con_Base
{
    protected CardSkill OwnerSkill;
    protected Card Target;
    protected User  TargetUser;
    protected int ConditionValue;


    /// <summary>
    /// Overwrites all four fields on each call, so one instance can be reused for a new skill or
    /// target; nValue is kept in ConditionValue.
    /// </summary>
    public void SetCondition(CardSkill _CardSkill, int nValue, Card targetCard, User targetUser)
    {
        OwnerSkill = _CardSkill;
        Target     = targetCard;
        TargetUser = targetUser;
        ConditionValue = nValue;
    }

    /// <summary>
    /// These defaults are what a subclass inherits for every check it does not override: all
    /// validity checks pass and no auto-play follows an active skill.
    /// </summary>
    public virtual bool IsValidSkillEffect()
    {
        return true;
    }

    public virtual bool IsCreateValidSkillEffect()
    {
        return true;
    }

    public virtual bool IsValidActiveCondition(BattleCard BattleSkillCard)
    {
        return true;
    }

    public virtual bool IsValidPassiveCondition(Card SkillCard, int conditionvalue)
    {
        return true;
    }
    public virtual bool IsAutoPlayAfterActiveSkill()
    {
        return false;
    }

    /// <summary>
    /// Empty by default, so calling it on a condition that does not override it has no effect.
    /// </summary>
    public virtual void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
    {
    }
}

/// <summary>
/// Accepts every call, the same answer the base gives; the other conditions here whose override
/// only returns true behave alike.
/// </summary>
public class SK_Con_CounterAttack : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_CriticalAttack : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_EnableActiveSkill : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_FeedBack1 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_FeedBack2 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_HaveDebuff : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Pass : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // The Target check applies only to ace skills and every other skill type passes. Example:
        // an ace skill whose target's ActionStatus is LONGPASS returns true, one whose target is
        // at SHOOT returns false.
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillIndex);
        if (pSkill.Sk_Type == eSkType.ace)
        {
            if (Target.ActionStatus == ACTIONSTATUS.PASS || Target.ActionStatus == ACTIONSTATUS.LONGPASS)
            {
                return true;
            }
            return false;
        }
        
        return true;
    }
}

public class SK_Con_Passive : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Shoot : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // Same scheme as the pass condition, but an ace skill needs the target's ActionStatus to
        // be exactly SHOOT.
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillIndex);
        if (pSkill.Sk_Type == eSkType.ace)
        {
            if (Target.ActionStatus == ACTIONSTATUS.SHOOT)
            {
                return true;
            }
            return false;
        }

        return true;
    }
}

public class SK_Con_StartBonusATB : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Steal : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // Ace skills pass only when the target's ActionStatus is STEAL; non-ace skills always
        // pass.
        Skill pSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillIndex);
        if (pSkill.Sk_Type == eSkType.ace)
        {
            if (Target.ActionStatus == ACTIONSTATUS.STEAL )
            {
                return true;
            }
            return false;
        }

        return true;
    }
}

public class SK_Con_SuccessAttack : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        return true;
    }
}

public class SK_Con_Temp33 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // A missing Target returns false instead of throwing, and any element other than electric
        // also returns false.
        if(Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp34 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        // Applies the same electric-element test as the preceding condition, as do the remaining
        // classes in this file.
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp35 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp36 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp37 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp38 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp39 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}

public class SK_Con_Temp40 : SK_Con_Base
{
    public override bool IsValidSkillEffect()
    {
        if (Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
            return true;

        return false;
    }
}
