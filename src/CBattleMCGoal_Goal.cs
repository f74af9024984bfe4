using UnityEngine;
using pumpkin.display;
using pumpkin.events;

/// <summary>
/// Goal clip (SWFPanelManager.PlaySWFGoal): the scorer's art in mc_art01, the keeper's in mc_art02, the
/// goal reward's box (silver or gold by rarity) in mc_box and, for a card reward, the card's art in
/// mc_reward. EndFunc is called on the clip's last frame.
/// </summary>
public class CBattleMCGoal_Goal : BasePumpkinBehaviour
{
	MovieClip m_mcArtGoalIn;
	MovieClip m_mcArtGoalKeep;
	MovieClip m_mcBox;
	MovieClip m_mcReward;

	pumpkin.swf.MovieClipPlayer.FrameCallback m_EndFunc;

	void Init(MovieClip mc)
	{
		if (m_mcArtGoalIn == null)
		{
			m_mcArtGoalIn = mc.getChildByName<MovieClip>("mc_art01");
			m_mcArtGoalKeep = mc.getChildByName<MovieClip>("mc_art02");
			m_mcBox = mc.getChildByName<MovieClip>("mc_box");
			m_mcReward = mc.getChildByName<MovieClip>("mc_reward");

			// The last frame reports the end; the callback is swapped per goal.
			mc.addFrameScript(mc.totalFrames, OnEndGoal);
		}
	}

	/// <summary>
	/// GoalRewardType 0 is a card (GoalRewardId a character id) and 1 an item; rarity is the reward's
	/// value, which picks the box.
	/// </summary>
	public void SetMCGoal(Card GoalInCard, Card GoalKeepCard, int rarity, byte GoalRewardType, int GoalRewardId, pumpkin.swf.MovieClipPlayer.FrameCallback EndFunc)
	{
		// The clip is taken from the behaviour, since this can come before OnStart has set root.
		Init(GetComponent<MovieClipBehaviour>().movieClip);

		m_EndFunc = EndFunc;

		SetCardImage(m_mcArtGoalIn, GoalInCard.data.CharInfo);
		SetCardImage(m_mcArtGoalKeep, (GoalKeepCard != null) ? GoalKeepCard.data.CharInfo : null);

		m_mcBox.gotoAndStop((int)BattlePlayManager.GetGoalBox(rarity));

		Character rewardCard = (GoalRewardType == 0) ? SingletonBehaviour<DBManager>.Instance.GetCharacter(GoalRewardId) : null;
		SetCardImage(m_mcReward, rewardCard);
	}

	void SetCardImage(MovieClip mc, Character charInfo)
	{
		if (charInfo == null)
		{
			setClear(mc);
			return;
		}

		string img_cs = Singleton<ResourceManager>.Instance.GetCardImageCSName(charInfo);
		AssetBundleManager.Instance.SetMovieClipAsset(gameObject, mc, img_cs, null, false);
	}

	void OnEndGoal(CEvent e)
	{
		if (m_EndFunc != null)
		{
			m_EndFunc(e);
		}
	}

	/// <summary>
	/// Back to the first frame with the arts cleared; a stopped goal reports no end.
	/// </summary>
	public void StopGoal()
	{
		m_EndFunc = null;

		if (m_mcArtGoalIn == null)
			return;

		GetComponent<MovieClipBehaviour>().movieClip.gotoAndStop(0);
		setClear(m_mcArtGoalIn);
		setClear(m_mcArtGoalKeep);
		setClear(m_mcReward);
	}
}
