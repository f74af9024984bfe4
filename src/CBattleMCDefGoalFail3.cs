/// <summary>
/// Shoot clip variant whose white-frame handling is the unchanged base behaviour.
/// </summary>
public class CBattleMCDefGoalFail3 : CBattleMCShoot
{
	public CBattleMCDefGoalFail3()
	{
	}

	protected override void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		base.WhiteFrameCallBack(e);
	}
}
