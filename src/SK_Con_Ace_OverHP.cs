/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_OverHP
///	Info :		현재 체력의 N% 이상
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_OverHP : SK_Con_Base
{
	/// <summary>
	/// Passes when the target's HP share is at or above ConditionValue percent. The owner's
	/// and the target's presence are checked.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(OwnerSkill.Owner != null && Target != null)
		{
			// If HP and MaxHP are integer types, this division truncates to 0 or 1 before the
			// comparison.
			float fCurHP = Target.HP / Target.MaxHP;
			// Example: 50 gives 0.5, so 60 of 100 HP passes.
			float fReferenceHP = ConditionValue * 0.01f;
			if(fCurHP >= fReferenceHP)
				return true;
		}

		return false;
	}

	public override bool IsValidPassiveCondition(Card SkillCard, int conditionvalue)
	{
		float fCurHP = SkillCard.HP / SkillCard.MaxHP;
		float fReferenceHP = conditionvalue * 0.01f;
		if(fCurHP >= fReferenceHP)
			return true;

		return false;
	}
}
