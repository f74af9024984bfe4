/// <summary>
/// Shoot clip variant keeping the base white-frame flash, shake and damage.
/// </summary>
public class CBattleMCDefGoalFail2 : CBattleMCShoot
{
	public CBattleMCDefGoalFail2()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
