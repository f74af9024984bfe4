/*
 * Battle version of the top user bar. After the base setup it fills the name, coin and item labels
 * from the player asset values and picks the level shown in the rank label.
 */
using UnityEngine;

public class BattleTopUserInfo : TopUserInfo
{
	protected override void Awake ()
	{
		base.Awake ();

		SetUserHaveEffectInfo ();

		SetUserInfo ();
	}

	private void SetUserHaveEffectInfo()
	{
		UILabel userName = m_transform.Find("LabelName").GetComponent<UILabel>();
		userName.text = PlayerAssetManager.Instance.NickName;
		
		UILabel userCoin = m_transform.Find("LabelCoin").GetComponent<UILabel>();
		userCoin.text = UIUtil.ConvertToNumStrWithComma( PlayerAssetManager.Instance.EffectGold );
		
		UILabel userItem = m_transform.Find("LabelItem").GetComponent<UILabel>();
		userItem.text = UIUtil.ConvertToNumStrWithComma( PlayerAssetManager.Instance.Cash );
	}

	protected override void SetUserInfo ()
	{
		// Runs before the rank text is written, so the value set below is the one left on
		// LabelRank.
		base.SetUserInfo();
		
		UILabel userLevel = m_transform.Find("LabelRank").GetComponent<UILabel>();
		// Whenever EffectHomeLv differs from the stored HomeLv, the effect level is shown.
		if( PlayerAssetManager.Instance.AssetInfo.HomeLv != PlayerAssetManager.Instance.EffectHomeLv)
		{
			userLevel.text = PlayerAssetManager.Instance.EffectHomeLv.ToString();
		}
		else
		{
			userLevel.text = PlayerAssetManager.Instance.AssetInfo.HomeLv.ToString();
		}
	}
}
