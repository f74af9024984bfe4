using UnityEngine;
using pumpkin.display;

/// <summary>
/// Line-move clip of an attack (SWFPanelManager.PlayAttackDefense): the attacking card's art is drawn
/// into mc_art01 and the target card's into mc_art02. At the clash (White_P1) both sides take the damage
/// worked out for the exchange; EndMovieClip clears both arts when the clip stops.
/// </summary>
public class CBattleMCAttackDefense : BasePumpkinBehaviour
{
	protected MovieClip m_mcArtAttack;
	protected MovieClip m_mcArtTarget;

	public override void OnStart()
	{
		base.OnStart();
		root.addFrameScript("White_P1", WhiteFrameCallBack);
	}

	void WhiteFrameCallBack(pumpkin.events.CEvent e)
	{
		CardPanelManager.Instance.UpdateTargetListByDamage(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.UpdateTargetListByDamage(Singleton<BattleInfo>.Instance.RivalPlayer);
	}

	void Init()
	{
		// The clip is taken from the behaviour, since SetImage can come before OnStart has set root.
		if (m_mcArtAttack == null)
		{
			MovieClip mc = GetComponent<MovieClipBehaviour>().movieClip;
			m_mcArtAttack = mc.getChildByName<MovieClip>("mc_art01");
			m_mcArtTarget = mc.getChildByName<MovieClip>("mc_art02");
		}
	}

	public void SetImage(BattleCard AttackCard, BattleCard TargetCard)
	{
		Init();

		SetCardImage(m_mcArtAttack, AttackCard);
		SetCardImage(m_mcArtTarget, TargetCard);
	}

	/// <summary>
	/// Without a card the art clip is left blank.
	/// </summary>
	void SetCardImage(MovieClip mc, BattleCard card)
	{
		if (card == null)
		{
			setClear(mc);
			return;
		}

		string img_cs = Singleton<ResourceManager>.Instance.GetCardImageCSName(card.m_CardInfo.data.CharInfo);
		AssetBundleManager.Instance.SetMovieClipAsset(gameObject, mc, img_cs, null, false);
	}

	public void EndMovieClip()
	{
		if (m_mcArtAttack == null)
			return;

		setClear(m_mcArtAttack);
		setClear(m_mcArtTarget);
	}
}
