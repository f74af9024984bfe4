/*
 * A reward popup that fills a fixed set of RewardListItem slots. Each OpenX entry point sets the
 * title text, shows at most one of the three title icons, turns its input into a list of
 * RewardData and passes it to Open. Open resets the per-open state, stores the close callback,
 * centers the grid and fills the slots. On confirm, CheckNewCard walks the slots from
 * m_NextCheckNewCardIdx and opens a card info popup for each new card. That popup's close callback
 * is OnClickConfirmBtn, so the chain resumes, and the stored callback runs only once no new card
 * is left.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtocolClient;

public class MsgBoxRewardBehaviour : MonoBehaviour
{
	public MovieClipBehaviour m_BackSwf;
	
	public UISprite m_TitleIcon;
	public UISprite m_TitleIconLeague;
	public UISprite m_TitleIconMission;
	public UILabel m_TitleLabel;
	
	public UIGrid m_Grid;
	public List<RewardListItem> m_RewardListItems;
	
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
		AppBackButtonManager.Instance.Waiting = false;
		CSoundManager.Instance.PlaySound("snd_button_open1");
	}
	void OnDisable()
	{
		// Registration with the back-button manager mirrors OnEnable, so the popup only receives
		// back presses while it is active.
		AppBackButtonManager.Instance.RemoveObject(this);
		
		// 로비와 보상 팝업이 혼합된 상황이라 해당 부분에서 처리할 수밖에 없음..
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}
	
	/// <summary>
	/// Set by every Open, replacing any earlier callback. It is invoked only after CheckNewCard
	/// finds no further new card.
	/// </summary>
	private System.Action m_OnCloseFunc;
	
	bool m_IsInit = false;
	/// <summary>
	/// Stays at 1 until Init reads the grid, so Open must call Init before it uses this value.
	/// </summary>
	float m_HalfCellWidth = 1f;
	
	/// <summary>
	/// Index of the next slot CheckNewCard inspects. Open resets it to 0, and it moves one past
	/// each slot whose card popup has been shown.
	/// </summary>
	int m_NextCheckNewCardIdx;
	
	void Init()
	{
		if(!m_IsInit)
		{
			// Read only once. A later change to the grid's cellWidth is not picked up by
			// subsequent opens.
			m_HalfCellWidth = m_Grid.cellWidth/2f;
			m_IsInit = true;
		}
	}
	
	/// <summary> 올스타 보상 획득 </summary>
	/// <param name="rewardList">보상 리스트(4개)</param>
	public void OpenAllStarReward(List<RewardData> rewardList, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(true);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);

		Open(rewardList, onCloseFunc);
	}

	/// <summary> 카드셋 보상 획득 </summary>
	/// <param name="msg">네트워크 응답값</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenCollectionReward(SC_CollectionReward msg, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);

		List<RewardData> rewardList = new List<RewardData>();
		// A collection reward always shows as a single CASH entry carrying msg.value.
		rewardList.Add(new RewardData(eRewardType.CASH, msg.value));
		
		Open(rewardList, onCloseFunc);
	}

	/// <summary> 트레이드 결과 획득 </summary>
	/// <param name="msg">네트워크 응답값</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenTradeResult(SC_Enchant msg, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_trade_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);

		List<RewardData> rewardList = new List<RewardData>();		
		// A single card entry. The new-card flag is true only when isnewcard equals 1, and the
		// four plus counts come from the response.
		rewardList.Add(new RewardData_Card(msg.new_card, 1, msg.isnewcard == 1, msg.iPOWplusCnt, msg.iTECplusCnt, msg.iPHYplusCnt, msg.iSPDplusCnt));

		Open(rewardList, onCloseFunc);
	}	

	/// <summary> 선물상자 획득 </summary>
	/// <param name="type">보상 타입</param>
	/// <param name="value">보상 값</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenGiftResult(eRewardType type, int value, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_giftbox_open_result_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);

		List<RewardData> rewardList = new List<RewardData>();
		// Card rewards go through RewardData_Card with a second argument of 1, and every other
		// type becomes a plain RewardData.
		if(type == eRewardType.CARD)
			rewardList.Add(new RewardData_Card(value, 1));
		else
			rewardList.Add(new RewardData(type, value));
			
		Open(rewardList, onCloseFunc);
		
		// Played after Open, so it follows the open sound from OnEnable when the popup was
		// inactive.
		CSoundManager.Instance.PlaySound("snd_match_get");
	}

	/// <summary> 메일 랜덤상자 획득 </summary>
	/// <param name="nRewardType">보상 타입</param>
	/// <param name="nValue">보상 갯수</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenMailRandomBox(int nRewardType, int nValue, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_reward_title");
        m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);

		// The int is narrowed to its low byte before the enum cast, so for example 258 becomes 2.
		eRewardType rewardType = (eRewardType)(byte)nRewardType;
		List<RewardData> rewardList = new List<RewardData>();
		// CARDBOX is displayed like a card reward and ITEMBOX as an ITEM reward, both with the
		// same value.
		if (rewardType == eRewardType.CARD)
			rewardList.Add(new RewardData_Card(nValue, 1));
		else if (rewardType == eRewardType.CARDBOX)
			rewardList.Add(new RewardData_Card(nValue, 1));
		else if (rewardType == eRewardType.ITEMBOX)
			rewardList.Add(new RewardData(eRewardType.ITEM, nValue));
		else
			rewardList.Add(new RewardData(rewardType, nValue));
			
		Open (rewardList, onCloseFunc);
		CSoundManager.Instance.PlaySound ("snd_match_get");
	}

	/// <summary> 영혼석 합성 결과 </summary>
	/// <param name="resultStone">결과 영혼석</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenSpiritStoneEvolution(SpiritStone resultStone, System.Action onCloseFunc = null)
	{
		// With no result stone the popup is not opened and its previous state is left untouched.
		if(resultStone == null)
			return;
	
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_item_evol_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);

		List<RewardData> rewardList = new List<RewardData>();
		// The stone's ID becomes the value of an ITEM reward.
		rewardList.Add(new RewardData(eRewardType.ITEM, resultStone.ID));
		
		Open(rewardList, onCloseFunc);
	}

	/// <summary> 리그 승리 보상 획득 </summary>
	/// <param name="nLeagueChapterId">리그 챕터 아이디</param>
	/// <param name="bReward">리그 보상 획득 여부</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenLeagueMatchReward(int nLeagueChapterId, bool bReward, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("chapter_win_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(true);
		m_TitleIconMission.gameObject.SetActive(false);

		// The reward type and amount are read from the NORMAL-content chapter data for this
		// chapter ID.
		Chapter gameChapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(nLeagueChapterId, eCONTENT.NORMAL);
		eRewardType rewardType = GetRewardType(gameChapter.chapter_reword);

		List<RewardData> rewardList = new List<RewardData>();
		if(rewardType == eRewardType.CARD)
			rewardList.Add(new RewardData_Card(gameChapter.chapter_rewordrate, 1));
		else
			rewardList.Add(new RewardData(rewardType, gameChapter.chapter_rewordrate));
			
		// bReward doubles as bPlaySWF: when no reward was earned, the background animation is
		// hidden and no get sound plays.
		Open(rewardList, onCloseFunc, bReward);
		
		if(bReward) CSoundManager.Instance.PlaySound("snd_match_get");
	}

	/// <summary> 미션 보상 획득 </summary>
	/// <param name="rewardType">미션 보상 타입</param>
	/// <param name="nValue">보상 갯수</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenMissionReward(eMissionRewardType rewardType, int nValue, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(true);

		// Mission reward types outside the GetRewardType mapping come back as NONE.
		eRewardType type = GetRewardType(rewardType);
		List<RewardData> rewardList = new List<RewardData>();
		if(type == eRewardType.CARD)
			rewardList.Add(new RewardData_Card(nValue, 1));
		else if(type == eRewardType.CARDBOX)
			rewardList.Add(new RewardData_Card(nValue, 1));
		else if(type == eRewardType.ITEMBOX)
			rewardList.Add(new RewardData(eRewardType.ITEM, nValue));
		else
			rewardList.Add(new RewardData(type, nValue));
			
		Open(rewardList, onCloseFunc);
		
		CSoundManager.Instance.PlaySound("snd_match_get");
	}
	
	/// <summary> 미션 보상 리스트 </summary>
	/// <param name="arRewardType">미션 보상 타입 배열</param>
	/// <param name="arRewardValue">보상 갯수 배열</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenMissionRewardList(byte[] arRewardType, int[] arRewardValue, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(true);

		List<RewardData> rewardList = new List<RewardData>();
		// arRewardValue is indexed with the same i, so it must be at least as long as
		// arRewardType.
		for( int i=0; i<arRewardType.Length; ++i )
		{
			// A type of 0 marks an empty entry, which is skipped.
			if( arRewardType[i] == 0 )
				continue;

			// Stored types are one higher than the enum values: the enum is cast first and then
			// decremented, so a byte of 3 yields the member whose underlying value is 2.
			eMissionRewardType rewardType = (eMissionRewardType)arRewardType[i] - 1;
			eRewardType type = GetRewardType(rewardType);

			int nValue = arRewardValue[i];
			// Unlike OpenMissionReward, CARDBOX and ITEMBOX are not remapped here.
			if( type == eRewardType.CARD ) { rewardList.Add(new RewardData_Card(nValue, 1)); }
			else { rewardList.Add(new RewardData(type, nValue)); }
		}

		// When every entry is 0 the popup is hidden, and onCloseFunc is neither stored nor called.
		if( rewardList.Count == 0 )
		{
			gameObject.SetActive( false );
			return;
		}

		Open(rewardList, onCloseFunc);
	}

	/// <summary> 콜로세움 보상 획득 </summary>
	/// <param name="rewardType">미션 보상 타입</param>
	/// <param name="nValue">보상 갯수</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트</param>
	public void OpenColosseumReward(eMissionRewardType rewardType, int nValue, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(true);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		
		// Every colosseum reward, CARD included, is shown as a plain RewardData.
		eRewardType type = GetRewardType(rewardType);
		
		List<RewardData> rewardList = new List<RewardData>();
		rewardList.Add(new RewardData(type, nValue));
		Open(rewardList, onCloseFunc);
	}

		
	/// <summary> 보상 팝업 오픈 </summary>
	/// <param name="rewardList">보상 리스트(4개)</param>
	/// <param name="onCloseFunc">팝업 종료 이벤트(기본 null)</param>
	/// <param name="bPlaySWF">배경등장 애니메이션 재생여부(기본 true)</param>
	public void Open(List<RewardData> rewardList, System.Action onCloseFunc = null, bool bPlaySWF = true)
	{
		Init();
		
		gameObject.SetActive(true);

		// Reset so the new-card chain for this reward list starts at the first slot.
		m_NextCheckNewCardIdx = 0;
		m_OnCloseFunc = onCloseFunc;
		
		if (bPlaySWF)
		{
			m_BackSwf.gameObject.SetActive(true);
			// Restarts the background clip from frame 0 on every open.
			m_BackSwf.movieClip.gotoAndPlay(0);
		}
		else
		{
			m_BackSwf.gameObject.SetActive(false);
		}
		
		// Shifts the grid left by half a cell per extra reward to center it. With a cellWidth of
		// 200 and 3 rewards, x = (3-1) * -100 = -200, and a single reward stays at 0.
		m_Grid.transform.localPosition = new Vector3((rewardList.Count-1)*-m_HalfCellWidth, 0, 0);
		
		int nIdx = 0;
		// The loop runs over the slots, not the rewards. Rewards beyond the slot count are not
		// shown, and slots beyond the list receive null.
		foreach (var item in m_RewardListItems)
		{
			RewardData data = (rewardList.Count > nIdx) ? rewardList[nIdx] : null;
			item.SetData(data);
			++nIdx;
		}	
	}

	/// <summary>
	/// Bound to the confirm button and also installed as the card info popup's close callback, so
	/// it runs again after each new-card popup closes.
	/// </summary>
	void OnClickConfirmBtn()
	{
		gameObject.SetActive(false);
		// While a card popup is open, the close callback, the sound and the tutorial step all wait
		// for the next pass.
		if(CheckNewCard()) return;
		
		if(m_OnCloseFunc != null)m_OnCloseFunc();
		
		CSoundManager.Instance.PlaySound("snd_button_confirm");
		
		// 튜토리얼
		if(TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MISSION6))
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}
	
	/// <summary>
	/// Returns true after opening the popup for the first slot at or after the stored index that is
	/// flagged new and has a non-null CardInfo. For example, with new cards in slots 1 and 3: the
	/// first confirm opens slot 1 and stores 2, closing that popup opens slot 3 and stores 4, and
	/// the next pass returns false.
	/// </summary>
	bool CheckNewCard()
	{
		int nStartIdx = m_NextCheckNewCardIdx;
		for(int i = nStartIdx; i < m_RewardListItems.Count; ++i)
		{
			if(m_RewardListItems[i].IsNewCard)
			{
				var info = m_RewardListItems[i].CardInfo;
				if(info != null)
				{
					m_NextCheckNewCardIdx = i + 1;
					
					MsgBoxManager.Instance.CardInfoPopup.OnCloseFunc = OnClickConfirmBtn;
					// Builds an InvenCard from the info's ID, level and four plus counts. Its
					// close callback is set before Open so the chain resumes from this popup.
					MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(0, info.ID, info.Lv, 0, 0, info.POWPlusCnt, info.TECPlusCnt, info.PHYPlusCnt, info.SPDPlusCnt), true, true);
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Maps mission reward types onto general reward types one to one, except CRY, which becomes
	/// CASH. Anything else maps to NONE.
	/// </summary>
	eRewardType GetRewardType(eMissionRewardType MissionRewardType)
	{
		switch(MissionRewardType)
		{
			case eMissionRewardType.GOLD: return eRewardType.GOLD;
			case eMissionRewardType.FP:	return eRewardType.FP;
			case eMissionRewardType.CRY: return eRewardType.CASH;
			case eMissionRewardType.CARD: return eRewardType.CARD;
			case eMissionRewardType.EXP: return eRewardType.EXP;
			case eMissionRewardType.BP:	return eRewardType.BP;
			case eMissionRewardType.GP: return eRewardType.GP;
			case eMissionRewardType.ITEM: return eRewardType.ITEM;
			case eMissionRewardType.CARDBOX: return eRewardType.CARDBOX;
			case eMissionRewardType.ITEMBOX: return eRewardType.ITEMBOX;
			default: return eRewardType.NONE;
		}
	}
	
	/// <summary>
	/// Left empty, so pressing the back button does nothing while this popup is registered.
	/// </summary>
	public void AppBackButtonClick()
	{
	}
}
