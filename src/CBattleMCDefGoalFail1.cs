/// <summary>
/// Shoot clip variant whose white-frame handling is the unchanged base behaviour.
/// </summary>
public class CBattleMCDefGoalFail1 : CBattleMCShoot
{
	public CBattleMCDefGoalFail1()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
