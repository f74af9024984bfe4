/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_Electric
///	Info :		전기속성
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_Electric : SK_Con_Base
{
	/// <summary>
	/// Passes only when a target is set and its character's element is electric; a null target
	/// fails.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Element == eChElement.electric)
		{
			return true;
		}
		return false;
	}
}
