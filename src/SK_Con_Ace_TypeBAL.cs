/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypeBAL
/// Info :		BAL 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypeBAL : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character type is BAL; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Type == eChType.BAL)
			return true;
		return false;
	}
}
