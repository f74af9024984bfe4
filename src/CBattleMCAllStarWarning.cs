/*
 * Plays a warning movie clip that shows the card art of the match's player ace, and also the match
 * hero's art when isHero is true, then reports the end through a callback. Play calls Init first,
 * so the End_P1 and End_P2 frame labels are bound and both child clips are looked up exactly once.
 * If isHero is false, reaching End_P1 ends the clip early. Otherwise it runs on to End_P2, where
 * the object is hidden, rewound to frame 0 and the stored callback is run.
 */
using UnityEngine;
using System;
using ClientCommon;
using pumpkin.events;
using pumpkin.display;

public class CBattleMCAllStarWarning : BasePumpkinBehaviour
{
	bool			m_IsInit = false;

	MovieClip		m_mcArtEnemy;
	MovieClip		m_mcArtHero;

	Action			m_OnEndFunc;
	bool			m_IsHero;


	void Init()
	{
		if( !m_IsInit )
		{
			root.addFrameScript( "End_P1", (CEvent e)=>{ OnEndPoint1(); });
			root.addFrameScript( "End_P2", (CEvent e)=>{ OnEndPoint2(); });

			m_mcArtEnemy = root.getChildByName<MovieClip>("mc_art01_warning");
			m_mcArtHero = root.getChildByName<MovieClip>("mc_art02_warning");

			m_IsInit = true;
		}
	}

	public bool Play( RMatch matchInfo, bool isHero, Action onEndFunc = null )
	{
		Init();

		// A null match still calls onEndFunc right away, so a caller waiting on it carries on even
		// though nothing is shown.
		if( matchInfo == null )
		{
			if( onEndFunc != null )
				onEndFunc();

			return false;
		}

		m_IsHero = isHero;
		m_OnEndFunc = onEndFunc;

		Character card = DBManager.Instance.GetCharacter(matchInfo.match_player_ace);
		string img_cs = Singleton<ResourceManager>.Instance.GetCardImageCSName(card);
		AssetBundleManager.Instance.SetMovieClipAsset(gameObject, m_mcArtEnemy, img_cs, null, false);

		if( isHero )
		{
			card = DBManager.Instance.GetCharacter(matchInfo.match_hero);
			img_cs = Singleton<ResourceManager>.Instance.GetCardImageCSName(card);
			AssetBundleManager.Instance.SetMovieClipAsset(gameObject, m_mcArtHero, img_cs, null, false);
		}

		root.gotoAndPlay(0);
		gameObject.SetActive(true);

		CSoundManager.Instance.PlaySound( "snd_raid_warning" );

		return true;
	}

	void OnEndPoint1()
	{
		if( !m_IsHero )
			OnEndPoint2();
	}

	void OnEndPoint2()
	{
		gameObject.SetActive(false);

		root.gotoAndStop(0);

		if( m_OnEndFunc != null )
			m_OnEndFunc();
	}
}
