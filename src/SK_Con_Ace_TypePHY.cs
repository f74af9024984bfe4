/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypePHY
///	Info :		PHY 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypePHY : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character type is PHY; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Type == eChType.PHY)
			return true;
		return false;
	}
}
