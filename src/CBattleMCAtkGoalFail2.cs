/// <summary>
/// Shoot clip variant keeping the base white-frame flash, shake and damage.
/// </summary>
public class CBattleMCAtkGoalFail2 : CBattleMCShoot 
{
	public CBattleMCAtkGoalFail2()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
