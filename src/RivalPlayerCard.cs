using Defines;
using UnityEngine;

/// <summary>
/// Adds no behaviour over BattleCard; Awake only calls the base.
/// </summary>
public class RivalPlayerCard : BattleCard {

    //릿화 마스터 카드하고 설정을 비슷하게 맞추기 위해 한개 더 만듬
	public override void Awake()
	{
		base.Awake();
	}
}
