/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_UnderHP
///	Info :		현재 체력의 N% 이하
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_UnderHP : SK_Con_Base
{
	/// <summary>
	/// Needs both a skill owner and a target. ConditionValue is read as a percent, so 40 becomes
	/// 0.4, and the target's HP over MaxHP must be at or below it.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(OwnerSkill.Owner != null && Target != null)
		{
			float fCurHP = Target.HP / Target.MaxHP;
			float fReferenceHP = ConditionValue * 0.01f;
			if(fCurHP <= fReferenceHP)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Runs the same at-or-below test on the given card with the given value; there are no null
	/// checks here.
	/// </summary>
	public override bool IsValidPassiveCondition(Card SkillCard, int conditionvalue)
	{
		float fCurHP = SkillCard.HP / SkillCard.MaxHP;
		float fReferenceHP = conditionvalue*0.01f;
		if(fCurHP <= fReferenceHP)
			return true;
		
		return false;
	}
}
