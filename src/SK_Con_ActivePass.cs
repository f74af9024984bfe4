/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_ActivePass
///
/////////////////////////////////////////////////////////
public class SK_Con_ActivePass : SK_Con_Base
{
	/// <summary>
	/// Always passes the effect check; the pass rules live in IsValidActiveCondition.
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
		// Returning true marks that a pass follow-up exists for this condition.
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override bool IsValidActiveCondition(BattleCard BattleSkillCard)
	{
		// The skill card's owner must hold the ball.
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner != BattleSkillCard.m_Owner)
			return false;

		// The owner also needs at least two live battle cards, so a lone card returns false.
		if(CardPanelManager.Instance.LiveBattleCardCount(BattleSkillCard.m_Owner) <= 1)
			return false;

		return true;
	}

	
	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	BattleSkillCard
	//
	public override void ExecuteAutoPlayByActiveSkill(BattleCard BattleSkillCard)
	{
		// 패스하도록
		if(CardPanelManager.Instance.SkillTargetCard != null)
		{
			// Passes to the chosen skill target when one is set; otherwise the pass gets null.
			BattleSkillCard.AutoPlayPassBtnClick(CardPanelManager.Instance.SkillTargetCard);
		}
		else
		{
			BattleSkillCard.AutoPlayPassBtnClick(null);
		}
	}
}
