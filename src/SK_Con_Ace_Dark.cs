/////////////////////////////////////////////////////////
///
///	Name :		SK_Con_Ace_Dark
///	Info :		어둠속성
///
///
/////////////////////////////////////////////////////////
public class SK_Con_Ace_Dark : SK_Con_Base
{
	/// <summary>
	/// Passes only when a target is set and its character's element is darkness; a null target
	/// fails.
	/// </summary>
	public override bool IsValidSkillEffect() 
	{
		if(Target != null && Target.data.CharInfo.Ch_Element == eChElement.darkness)
		{
			return true;
		}
		return false;
	}
}
