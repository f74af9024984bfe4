/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_Light
///	Info :		광명속성
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_Light : SK_Con_Base
{
	/// <summary>
	/// Passes only when a target is set and its character's element is light; a null target fails.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Element == eChElement.light)
		{
			return true;
		}
		return false;
	}
}
