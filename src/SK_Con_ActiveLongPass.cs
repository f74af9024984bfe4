/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_ActiveLongPass
///
/////////////////////////////////////////////////////////
public class SK_Con_ActiveLongPass : SK_Con_Base
{
	/// <summary>
	/// Always passes the effect check; all gating happens in IsValidActiveCondition.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override bool IsAutoPlayAfterActiveSkill()
	{
		// Returning true marks that this condition has an auto-play follow-up, carried out by
		// ExecuteAutoPlayByActiveSkill.
		return true;
	}

	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override bool IsValidActiveCondition(BattleCard BattleSkillCard)
	{
		// 공격수는 일단 패스
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
			return false;
		
		// Reached only when the ball card's owner is not a forward. That owner must also be the
		// skill card's owner, or the skill is refused.
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner != BattleSkillCard.m_Owner)
			return false;

		return true;
	}

	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
	{
		// The follow-up is a long pass by the skill card.
		BattleSkillCard.AutoPlayLongPassBtnClick();
	}
}
