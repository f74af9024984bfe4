/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypeSPD
///	Info :		SPD 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypeSPD : SK_Con_Base
{
	/// <summary>
	/// Passes only for a non-null target whose character type is SPD; otherwise returns false.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Type == eChType.SPD)
			return true;
		return false;
	}
}
