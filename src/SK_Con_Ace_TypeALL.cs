/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_TypeALL
///	Info :		모든 타입
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_TypeALL : SK_Con_Base
{
	/// <summary>
	/// Always returns true, so a target of any character type passes.
	/// </summary>
	public override bool IsValidSkillEffect()
	{
		return true; 
	}
}
