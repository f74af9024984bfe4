/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_ActiveSteal
///
/////////////////////////////////////////////////////////
public class SK_Con_ActiveSteal : SK_Con_Base
{
	/// <summary>
	/// Always passes the effect check; the steal rules live in IsValidActiveCondition.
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
		// With no target objects listed, the skill is refused.
		if(CardPanelManager.Instance.m_TargetObjectList.Count == 0)
			return false;
		
		// It is allowed only when the ball is held by another owner than the skill card's owner.
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner != BattleSkillCard.m_Owner)
			return true;
		
		return false;
	}

	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override bool IsAutoPlayAfterActiveSkill()
	{
		// Returning true marks that a steal follow-up exists for this condition.
		return true;
	}

	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
	{
		// The follow-up is a steal by the skill card.
		BattleSkillCard.AutoPlayStealBtnClick();
	}
}
