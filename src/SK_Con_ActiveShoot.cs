/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_ActiveShoot
///
/////////////////////////////////////////////////////////
public class SK_Con_ActiveShoot : SK_Con_Base
{
	/// <summary>
	/// Always passes the effect check; the shoot rules live in IsValidActiveCondition.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override bool IsValidActiveCondition(BattleCard BattleSkillCard)
	{
		// True only when the skill card's owner holds the ball and stands in the forward position;
		// any other case fails.
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner == BattleSkillCard.m_Owner &&
			BattleSkillCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
			return true;

		return false;
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override bool IsAutoPlayAfterActiveSkill()
	{
		// Returning true marks that a shoot follow-up exists for this condition.
		return true;
	}

	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
	{
		// The follow-up is a shot triggered by the skill.
		BattleSkillCard.PlayShootBtnClickBySkill();
	}
}
