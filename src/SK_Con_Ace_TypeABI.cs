/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypeABI
///	Info :		ABI 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypeABI : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character type is ABI; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Type == eChType.ABI)
			return true;
		return false;
	}
}
