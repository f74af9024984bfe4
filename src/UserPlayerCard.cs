/// <summary>
/// BattleCard subtype whose Awake just runs the base BattleCard setup.
/// </summary>
public class UserPlayerCard : BattleCard
{
	public UserPlayerCard()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}
}
