/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypeSUP
///	Info :		SUP 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypeSUP : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character type is SUP; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Type == eChType.SUP)
			return true;
		return false;
	}
}
