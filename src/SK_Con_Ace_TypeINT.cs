/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypeINT
/// Info :		INT 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypeINT : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character type is INT; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Type == eChType.INT)
			return true;
		return false;
	}
}
