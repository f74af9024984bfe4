/*
 * Drives one tab of the gacha screen, either the rare tab or the friend tab. Assigning GachaInfo
 * fills the tab's bonus labels, skill texts, voice button and banner. Enabling the tab decides
 * whether a single rare pull uses mileage, a ticket or neither. The pull buttons go through an
 * optional confirmation and a local cost check, then send a CS_Gacha request through the
 * NetworkManager. Voice playback steps through lists of delegates that are built once and shared
 * by all tabs. The button tween loops itself, and the remaining event time is refreshed every
 * FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaSceneTab : MonoBehaviour
{
	#region Enum
	public enum eTabType
	{
		RARE,
		FRIEND,
	}
	#endregion

	#region Constants
	/// <summary>
	/// Costs per single pull. CheckGachaStart multiplies them by the pull count, so ten rare pulls
	/// need 300 cash and ten friend pulls need 2000 FP.
	/// </summary>
	public const int GachaCashCost = 30;
	public const int GachaFPCost = 200;
	/// <summary>
	/// When GachaSavedPoint reaches this value, OnEnable switches a single rare pull to mileage,
	/// but only on the tab whose m_TabColor is 0.
	/// </summary>
	public const int GachaFullSavedPoint = 110;
	#endregion

	#region SerializeField
	public eTabType m_TabType;
	public eChElement m_TabColor;
	public UITweener m_BtnsTw;
	public List<UISpriteAnimationInstant> m_BtnShineEffs;
	public UITexture m_Banner;
	public RareGacha1Layout m_Gacha1;
	public RareGacha10Layout m_Gacha10;

	public UISprite m_CardListBtnElementIcon;

	public UILabel m_BonusColorLabel;
	public UILabel m_BonusColorNoticeLabel;
	public UILabel m_BonusMainLabel;
	public UILabel m_BonusMainNoticeLabel;

	public UILabel m_AceSkillTitleLabel;
	public UILabel m_AceSkillDescLabel;

	public UILabel m_ActiveSkillTitleLabel;
	public UILabel m_ActiveSkillDescLabel;

	public UILabel m_PlayVoiceBtnLabel;

	public UISlider m_SliderTime;
	public UILabel m_SliderTimeLabel;
	#endregion

	#region Fields
	/// <summary>
	/// These flags are set in OnEnable. They choose the request type for a single pull and let
	/// CheckGachaStart skip the cost check for that pull.
	/// </summary>
	private bool m_IsUsingTicket;
	private bool m_IsUsingMileage;
	/// <summary>
	/// Outline colors for the bonus labels, picked by FontEffColor from the event's element.
	/// </summary>
	private static readonly Color FireFontEffColor = new Color((float)0xCF / (float)0xff, (float)0x44 / (float)0xff, (float)0x29 / (float)0xff);
	private static readonly Color ElectricFontEffColor = new Color((float)0x43 / (float)0xff, (float)0x96 / (float)0xff, (float)0xdc / (float)0xff);
	private static readonly Color WindFontEffColor = new Color((float)0x48 / (float)0xff, (float)0xaa / (float)0xff, (float)0x08 / (float)0xff);
	private static readonly Color LightFontEffColor = new Color((float)0x9d / (float)0xff, (float)0x5e / (float)0xff, (float)0x00 / (float)0xff);
	private static readonly Color DarknessFontEffColor = new Color((float)0x89 / (float)0xff, (float)0x33 / (float)0xff, (float)0xff / (float)0xff);
	private GachaEvent m_GachaInfo;
	#endregion
	
	#region Property
	/// <summary>
	/// The setter refreshes the whole tab at once, so assigning null still runs RefreshGachaInfo,
	/// which gives a friend tab a default event.
	/// </summary>
	public GachaEvent GachaInfo
	{
		get
		{
			return m_GachaInfo;
		}
		set
		{
			m_GachaInfo = value;
			RefreshGachaInfo();
		}
	}
	/// <summary>
	/// The friend tab always uses GachaScenePanel.GachaEventManagerID. The rare tab has a character
	/// only when the event is a GachaColor. RefreshGachaInfo treats 0 as no character and turns
	/// voice playback off.
	/// </summary>
	public int CharacterID
	{
		get
		{
			if(m_TabType == eTabType.FRIEND)
				return GachaScenePanel.GachaEventManagerID;
			else if(GachaInfo is GachaColor)
				return (GachaInfo as GachaColor).Character_id;
			else
				return 0;
		}
	}
	/// <summary>
	/// Falls back to white when there is no event, or when the element is not listed, such as the
	/// nothing element of the friend tab's default event.
	/// </summary>
	public Color FontEffColor
	{
		get
		{
			if(GachaInfo != null)
				switch(GachaInfo.Gacha_Color)
				{
					case eChElement.fire: return FireFontEffColor;
					case eChElement.electric: return ElectricFontEffColor;
					case eChElement.wind: return WindFontEffColor;
					case eChElement.light: return LightFontEffColor;
					case eChElement.darkness: return DarknessFontEffColor;
					default: break;
				}

			return Color.white;
		}
	}
	/// <summary>
	/// Refers to one of the two shared static lists, or is null when there is no character. Null
	/// makes the voice button do nothing.
	/// </summary>
	private List<System.Action<int>> PlayVoiceFuncList { get; set; }
	/// <summary>
	/// These lists are static, so one set of delegates serves every tab. The player list holds 10
	/// entries (3 battle, 3 win, 2 skill, 2 lose) and the manager list holds 9 (3 idle, 3 ready, 3
	/// action).
	/// </summary>
	private static List<System.Action<int>> m_PlayPlayerVoiceFuncList = new List<System.Action<int>>();
	private static List<System.Action<int>> m_PlayManagerVoiceFuncList = new List<System.Action<int>>();
	private int m_PlayVoiceIdx;
	/// <summary>
	/// The setter turns any out-of-range value into 0, so the increment after the last voice wraps
	/// around: with 10 entries, 9 goes to 10, which is stored as 0.
	/// </summary>
	private int PlayVoiceIdx
	{
		get
		{
			return m_PlayVoiceIdx;
		}
		set
		{
			if(PlayVoiceFuncList == null
				|| value < 0
				|| PlayVoiceFuncList.Count <= value)
				m_PlayVoiceIdx = 0;
			else
				m_PlayVoiceIdx = value;
		}
	}
	#endregion

	#region Method
	void Awake()
	{
		// When the button tween finishes, the shine effects restart and the movement is scheduled
		// again, so the animation loops for as long as the tab exists.
		m_BtnsTw.onFinished = delegate(UITweener tween)
		{
			foreach(UISpriteAnimationInstant shineEff in m_BtnShineEffs)
				shineEff.Reset();

			InvokeStartMoveBtns();
		};

		// Only the first tab to wake fills the shared lists. Later tabs skip this, which keeps the
		// entries from being added twice.
		if(m_PlayPlayerVoiceFuncList.Count == 0)
		{
			for(int i = 0; i < 3; ++i)
			{
				// A fresh local is taken on each pass so that every delegate captures its own
				// voice number, 1 to 3, rather than the shared loop counter.
				int voiceIdx = i + 1;
				m_PlayPlayerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharBattleSound(id, voiceIdx, true);
				});
			}
			for(int i = 0; i < 3; ++i)
			{
				int voiceIdx = i + 1;
				m_PlayPlayerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharWinSound(id, voiceIdx, true);
				});
			}
			for(int i = 0; i < 2; ++i)
			{
				int voiceIdx = i + 1;
				m_PlayPlayerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharSkillSound(id, voiceIdx, true);
				});
			}
			for(int i = 0; i < 2; ++i)
			{
				int voiceIdx = i + 1;
				m_PlayPlayerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharLoseSound(id, voiceIdx, true);
				});
			}
		}

		if(m_PlayManagerVoiceFuncList.Count == 0)
		{
			for(int i = 0; i < 3; ++i)
			{
				int voiceIdx = i + 1;
				m_PlayManagerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharIdleSound(id, voiceIdx, true);
				});
			}
			for(int i = 0; i < 3; ++i)
			{
				int voiceIdx = i + 1;
				m_PlayManagerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharReadySound(id, voiceIdx, true);
				});
			}
			for(int i = 0; i < 3; ++i)
			{
				int voiceIdx = i + 1;
				m_PlayManagerVoiceFuncList.Add(delegate(int id) {
					CSoundManager.Instance.PlayCharActionSound(id, voiceIdx, true);
				});
			}
		}
	}
	private void RefreshGachaInfo()
	{
		// The element icon on the card list button is set only on the colorless rare tab, and only
		// when event data exists.
		if(m_TabColor == 0	// rare tab
			&& m_CardListBtnElementIcon != null
			&& GachaInfo != null)	// 가차이벤트정보있음
			m_CardListBtnElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetElementIconSprName(GachaInfo.Gacha_Color);

		// FP 가챠는 가차 정보가 없으므로 강제 대입
		if(m_TabType == eTabType.FRIEND
			&& GachaInfo == null)
		{
			// Writes the field rather than the property, because the property setter would call
			// this method again.
			m_GachaInfo = new GachaEvent();
			m_GachaInfo.Gacha_Color = eChElement.nothing;
			m_GachaInfo.Gacha_banner = "gachaBanner_FP_manager";
		}

		// Runs before the null check, so the remaining time stays current even when there is no
		// event.
		UpdateEndTime();

		if(GachaInfo == null)
			return;

		if(m_TabType == eTabType.RARE)
		{
			m_BonusColorLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(GachaInfo.Gacha_Bonus_Color_Symbol);
			// The notice appears only when the bonus color text is non-empty. The colorless tab
			// uses Gacha_info_Notice2 and colored tabs use Gacha_info_Notice3.
			if(string.IsNullOrEmpty(m_BonusColorLabel.text))
				m_BonusColorNoticeLabel.text = string.Empty;
			else
				m_BonusColorNoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_TabColor == 0 ? "Gacha_info_Notice2" : "Gacha_info_Notice3");
			m_BonusMainLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(GachaInfo.Gacha_Bonus_main_Symbol);
		}
		if(m_TabType == eTabType.RARE && m_TabColor == 0)
		{
			Color effColor = FontEffColor;
			m_BonusColorLabel.effectColor = effColor;
			m_BonusColorNoticeLabel.effectColor = effColor;
			m_BonusMainLabel.effectColor = effColor;
			m_BonusMainNoticeLabel.effectColor = effColor;
		}

		int chId = CharacterID;
		if(chId != 0)
		{
			Character chData = SingletonBehaviour<DBManager>.Instance.GetCharacter(chId);

			Skill skillData = null;
			// Non-manager characters get their ace skill and the player voice list, and a missing
			// ace skill leaves the labels empty. Managers get talent skill 1 in the ace slot and
			// the manager voice list.
			if(!chData.Ch_Position.IsManager())
			{
				skillData = SingletonBehaviour<DBManager>.Instance.GetSkill(chData.Skill_Ace_ID);
				m_AceSkillTitleLabel.text = skillData != null ? SingletonBehaviour<DBManager>.Instance.GetText(skillData.Sk_na_id_Symbol) : string.Empty;
				m_AceSkillDescLabel.text = skillData != null ? skillData.GetDescStr() : string.Empty;

				PlayVoiceFuncList = m_PlayPlayerVoiceFuncList;
			}
			else
			{
				skillData = SingletonBehaviour<DBManager>.Instance.GetSkill(chData.Skill_Talant_ID1);
				m_AceSkillTitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skillData.Sk_na_id_Symbol);
				m_AceSkillDescLabel.text = skillData.GetDescStr();

				PlayVoiceFuncList = m_PlayManagerVoiceFuncList;
			}

			skillData = SingletonBehaviour<DBManager>.Instance.GetSkill(chData.Skill_Main_ID);
			m_ActiveSkillTitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skillData.Sk_na_id_Symbol);
			m_ActiveSkillDescLabel.text = skillData.GetDescStr();

			m_PlayVoiceBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(chData.Ch_Name_ID_Symbol);
			// Playback starts again from the first voice whenever the character is refreshed.
			PlayVoiceIdx = 0;
		}
		else
		{
			PlayVoiceFuncList = null;
		}

		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_Banner.gameObject, GachaInfo.Gacha_banner, typeof(UITexture));
	}
	/// <summary>
	/// Called from FixedUpdate as well, so the slider and the label keep counting down while the
	/// tab is active.
	/// </summary>
	private void UpdateEndTime()
	{
		if(m_SliderTime != null
			&& m_SliderTimeLabel != null)
		{
			UIUtil.SetRemainTime(m_SliderTime, GachaScenePanel.EventEndTime, 604800u);
			m_SliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset(GachaScenePanel.EventEndTime);
		}
	}
	void FixedUpdate()
	{
		UpdateEndTime();
	}
	void OnClickPlayVoiceBtn()
	{
		if(PlayVoiceFuncList == null)
			return;

		// 음성이 끔 상태와 다시보이기 체크안한상황
		if(!Singleton<OptionManager>.Instance.SndMentOn
			&& !Singleton<OptionManager>.Instance.IsDontShowMentSoundPopupLastSee)
		{
			GameObject popup = Instantiate(GachaScenePanel.Instance.PrefabMentSoundPopup) as GameObject;
			popup.transform.parent = transform;
			popup.transform.localScale = Vector3.one;
			// Moves the popup 100 units along the back axis in front of the tab.
			popup.transform.localPosition = Vector3.back * 100f;
		}
		
		// Plays the current voice for the current character, then moves to the next one, wrapping
		// through the PlayVoiceIdx setter.
		PlayVoiceFuncList[PlayVoiceIdx].Invoke(CharacterID);

		++PlayVoiceIdx;
	}
	void InvokeStartMoveBtns()
	{
		m_BtnsTw.CancelInvoke();
		// Restarts the button movement after a one-second pause.
		Invoke("StartMoveBtns", 1f);
	}
	void StartMoveBtns()
	{
		m_BtnsTw.CancelInvoke();
		// Play followed by Reset runs the tween forward from its start.
		m_BtnsTw.Play(true);
		m_BtnsTw.Reset();
	}
	void OnEnable()
	{
		// The values are pushed before SetActive so that the layouts' OnEnable, such as
		// RareGacha10Layout's, reads the current tab type.
		m_Gacha1.m_TabType = m_TabType;
		m_Gacha1.m_TabColor = m_TabColor;
		m_Gacha1.gameObject.SetActive(true);

		m_Gacha10.m_TabType = m_TabType;
		m_Gacha10.gameObject.SetActive(true);

		#region Check Gacha Count
		#region 가챠뽑기권이거나 마일가챠
		// For a single rare pull, mileage on the colorless tab comes first, then a ticket, then a
		// paid pull.
		if(m_TabType == eTabType.RARE)
		{
			if(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GachaSavedPoint >= GachaFullSavedPoint	// 마일리지
				&& m_TabColor == 0)
			{
				m_IsUsingTicket = false;
				m_IsUsingMileage = true;
			}
			else if(SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket > 0)
			{
				m_IsUsingTicket = true;
				m_IsUsingMileage = false;
			}
			else
			{
				m_IsUsingTicket = false;
				m_IsUsingMileage = false;
			}
		}
		else
			m_IsUsingTicket = false;
		#endregion
		#endregion

		InvokeStartMoveBtns();
	}
	
	#region Work
	void OnClickGo1Btn()
	{
		// The warning appears only for a paid single rare pull outside the tutorial and outside
		// free time. Confirming it runs OnConfirmGo1.
		if(!TutorialManager.CreateInstance
			&& m_TabType == eTabType.RARE
			&& !m_IsUsingTicket
			&& !m_IsUsingMileage
			&& !GachaScenePanel.IsFreeGachaTime)
		{
			MsgBoxManager.Instance.MsgBoxYN.Open(new System.Action(OnConfirmGo1), "ui_pull_rare_warning_title", "ui_pull_rare_warning");
		}
		else
			OnConfirmGo1();
	}

	void OnConfirmGo1()
	{
		if(!CheckGachaStart(1))
			return;

        // If Open reports true, the pull is dropped.
        if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
            return;

        CS_Gacha gachaData = new CS_Gacha();
        // Rare tab order: tutorial (type 1), free time, mileage, ticket, then paid. Friend tab:
        // free friend time, otherwise a normal friend pull.
        gachaData.type = m_TabType == eTabType.RARE ?
                            TutorialManager.CreateInstance ? 1
                            : GachaScenePanel.IsFreeGachaTime ?
                                (int)CS_GachaType.FREERARE
                                : m_IsUsingMileage ?
                                    (int)CS_GachaType.SAVERARE
                                    : m_IsUsingTicket ?
                                     (int)CS_GachaType.SPECIAL
                                    : (int)CS_GachaType.REAL
                          : GachaScenePanel.IsFreeFriendGachaTime ?
                                (int)CS_GachaType.FREEFRIEND
                                : (int)CS_GachaType.FRIEND;
        gachaData.color = (int)m_TabColor;
        gachaData.count = 1;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(gachaData);
    }
	void OnClickGo10Btn()
	{
		if(m_TabType == eTabType.RARE)
		{
			// A rare ten-pull always asks for confirmation, while a friend ten-pull goes straight
			// to the request.
			MsgBoxManager.Instance.MsgBoxYN.Open(new System.Action(OnConfirmGo10), "ui_pull_rare_warning_title", "ui_pull_rare_warning");
		}
		else
			OnConfirmGo10();
	}
	void OnConfirmGo10()
	{
		if(!CheckGachaStart(10))
			return;

        if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
            return;

        CS_Gacha gachaData = new CS_Gacha();
        // A ten-pull never uses the free, mileage or ticket types.
        gachaData.type = m_TabType == eTabType.RARE ?
                            (int)CS_GachaType.REAL
                          : (int)CS_GachaType.FRIEND;
        gachaData.color = (int)m_TabColor;
        gachaData.count = 10;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(gachaData);
    }

	/// <summary>
	/// Returns false after calling OnRecvGachaFail when the player can't pay for count pulls. FP is
	/// checked before cash. The other currency's cost is 0, so for a rare ten-pull only the 300
	/// cash matters.
	/// </summary>
	bool CheckGachaStart(int count)
	{
		// 특정예라서 무시
		if(m_IsUsingTicket
			|| m_IsUsingMileage
			|| (m_TabType == eTabType.RARE && GachaScenePanel.IsFreeGachaTime)
			|| (m_TabType == eTabType.FRIEND && GachaScenePanel.IsFreeFriendGachaTime))
		{
			// Free time, tickets and mileage skip the cost check only for single pulls. A ten-pull
			// always goes through the full check.
			if(count == 1)
				return true;
		}

		// 무료나 특수예외가 아니라면 검사 진행
		int cashCost = m_TabType == eTabType.RARE ? GachaCashCost * count : 0;
		int fpCost = m_TabType == eTabType.FRIEND ? GachaFPCost * count : 0;

		if(SingletonBehaviour<PlayerAssetManager>.Instance.FP < fpCost)
		{
			GachaScenePanel.Instance.OnRecvGachaFail(3);
			return false;
		}

		if(SingletonBehaviour<PlayerAssetManager>.Instance.Cash < cashCost)
		{
			GachaScenePanel.Instance.OnRecvGachaFail(2);
			return false;
		}

		return true;
	}
	#endregion

	#region Event Handle
	void OnClickCardListBtn()
	{
		// Does nothing when there is no event data.
		if(GachaInfo != null)
			GachaScenePanel.Instance.m_MsgBoxCardList.Open(GachaInfo);
	}
	#endregion
	#endregion
}
