/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Attack
/// Info :		에이스 스킬은 대상이 공격 중일 때만 이펙트 발동
///
/////////////////////////////////////////////////////////
public class SK_Con_Attack : SK_Con_Base
{
	public override bool IsValidSkillEffect()
	{
		// Looked up again by SkillIndex on each check, and used without a null check.
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(OwnerSkill.SkillIndex);
		if(skill.Sk_Type == eSkType.ace)
		{
			// For an ace skill, passes only while the target's action status is ATTACK. Every
			// other skill type always passes.
			if(Target.ActionStatus == ACTIONSTATUS.ATTACK)
				return true; 
			return false;
		}
		return true; 
	}
}
