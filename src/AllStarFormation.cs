/*
 * Drives the all-star room formation screen in two modes. In CREATE, a card picked from the card
 * list is placed into a slot and marked ace, then the formation is handed to the team formation
 * view. In JOIN, the player's reserved slot is focused and every other slot locked, and a chosen
 * card is sent to the server under a 20-second countdown. Slots are child objects found by
 * position name plus index, and m_TeamFormationInfo is the formation model kept in step with
 * player placements. SetMatchAndFriend must run before the state is set, because OnChangeState
 * reads m_MatchInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllStarFormation : MonoBehaviour
{
	public enum AllStarFormationState
	{
		NONE,
		CREATE,
		JOIN,
	}

	public CardListUI m_CardListUI;
	public CardManagePopupUI m_CardManagePopupUI;
	public GameObject m_FormationParentObj;
	public FormationFriendUIContent m_FriendContent;
	public UIButton m_PrevSceneBtn;
	public UILabel m_TitleLabel;
	public UILabel m_NoticeBoxLabel;
	public GameObject m_RemainTimeObj;
	public UILabel m_RemainTimeLabel;

	private AllStarFormationState m_State;
	private CardListUIContent m_CurSelCardListContent = null;
	private SC_EnterRoom m_EnterRoomInfo;
	private float m_RemainTimeSec;

	private FriendInfo m_FriendInfo;
	private RMatch m_MatchInfo;
	private TeamFormation m_TeamFormationInfo = new TeamFormation();

	/// <summary>
	/// Every assignment reruns OnChangeState, even when the value is unchanged.
	/// </summary>
	public AllStarFormationState CurState
	{
		get { return m_State; }
		set
		{
			m_State = value;
			OnChangeState();
		}
	}

	/// <summary>
	/// Storing a room also loads its match and virtual friend card. A reservation index of -1 means
	/// no reserved slot. Any other value registers for the join replies, converts the server index
	/// into a position and slot index, focuses that one slot and locks the rest. Assigning null
	/// only clears the stored value.
	/// </summary>
	public SC_EnterRoom EnterRoomInfo
	{
		get { return m_EnterRoomInfo; }
		set
		{
			m_EnterRoomInfo = value;
			if (value != null)
			{
				SetMatchAndFriend(value.match_id, value.raid_level, value.hero_open == 1);
			
				if (value.my_reservation_index != -1)
				{
					SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN, this);
					SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, this);

					eChPosition pos;
					int idx;
					TeamFormation.ToFormationPosIdxFromServerIdx((byte)value.my_reservation_index, out pos, out idx);
					FormationFocusOn(pos, idx);
					LockAllFormationsExcludeFocused();
				}
			}
		}
	}

	/// <summary>
	/// Sort callback from the card list: redraws the sort category on every active slot that holds
	/// a card, and on the friend card.
	/// </summary>
	void OnListUISorted(CardListUI.eSortCategory category)
	{
		FormationUIContent[] formContentList = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>();
		foreach (FormationUIContent formContent in formContentList)
		{
			if (null != formContent.CardInfo)
			{
				formContent.PrintCategory(m_CardListUI.SortCategory);
			}
		}

		m_FriendContent.PrintCategory(m_CardListUI.SortCategory);
	}

	/// <summary>
	/// Routes list clicks and sorting to this screen and keeps the list in its excluded-manager
	/// mode. If the MN filter is checked it is switched to All before the MN button is disabled, so
	/// the list is not left on a filter whose button can no longer be pressed.
	/// </summary>
	void OnEnable()
	{
		m_CardListUI.OnClickContentFunc = OnClickListContent;

		m_CardListUI.OnSortFunc = OnListUISorted;
		m_CardListUI.IsExcludeManager = true;

		if (m_CardListUI.GetFilterBtn(CardListUI.eFilterCategory.MN).isChecked) m_CardListUI.CheckFilterBtn(CardListUI.eFilterCategory.All);
		m_CardListUI.SetEnableFilterBtn(false, CardListUI.eFilterCategory.MN);
		
		m_CurSelCardListContent = null;
	}

	/// <summary>
	/// Undoes the screen's setup: drops the join receivers, stops the countdown, clears focus and
	/// locks, closes the card popup, unchecks the list and clears the room and friend card, so the
	/// next opening starts empty.
	/// </summary>
	void OnDisable()
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, this);

		StopAllCoroutines();
		m_RemainTimeSec = 0;

		FormationFocusOff();

		if (m_CardManagePopupUI.IsOpened)
			m_CardManagePopupUI.Close(false, true);

		m_CardListUI.UncheckAll();
		EnterRoomInfo = null;
		m_FriendContent.CardInfo = null;
	}

	/// <summary>
	/// Refreshes the header for the current state. The back button is hidden in CREATE, and the
	/// title joins the match name with a mode text. Only JOIN shows the remaining-time box, which
	/// starts at 20 seconds with its coroutine.
	/// </summary>
	void OnChangeState()
	{
		m_PrevSceneBtn.gameObject.SetActive(CurState != AllStarFormationState.CREATE);

		m_TitleLabel.text = string.Format("{0}/{1}",
			SingletonBehaviour<DBManager>.Instance.GetText(m_MatchInfo.match_na_id_Symbol),
			SingletonBehaviour<DBManager>.Instance.GetText(CurState == AllStarFormationState.CREATE ? "ui_rmatch_team_maker" : "ui_rmatch_team_enter"));
		m_NoticeBoxLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(CurState == AllStarFormationState.CREATE ? "ui_rmatch_ace_deploy" : "ui_rmatch_position_deploy");
		
		m_RemainTimeObj.SetActive(CurState == AllStarFormationState.JOIN);
		if (m_RemainTimeObj.activeSelf)
		{
			m_RemainTimeSec = 20;
			m_RemainTimeLabel.text = "20";
			StartCoroutine(UpdateRemainTimeRoutine());
		}
	}

	/// <summary>
	/// Counts down once per physics step and shows whole seconds rounded up: 19.98 left shows 20,
	/// and 0.01 shows 1. When the remainder reaches zero or below, the label reads 0 and
	/// BackBtnClick cancels the join and leaves the screen.
	/// </summary>
	IEnumerator UpdateRemainTimeRoutine()
	{
		while (m_RemainTimeSec > 0)
		{
			yield return new WaitForFixedUpdate();
			m_RemainTimeSec -= Time.fixedDeltaTime;
			int sec = Mathf.Max((int)Mathf.Ceil(m_RemainTimeSec), 0);
			m_RemainTimeLabel.text = sec.ToString();
			if (sec == 0)
			{
				BackBtnClick();
				yield break;
			}
		}
	}

	/// <summary>
	/// Shows a formation and adopts it as the working model: three slots each for FW, MF and DF and
	/// one for GK, then marks its ace slot. SetAce runs without isByPlayer, so the model's ace
	/// stays as loaded.
	/// </summary>
	public void Load(TeamFormation formInfo)
	{
		m_TeamFormationInfo = formInfo;
		LoadPos(formInfo, eChPosition.FW);
		LoadPos(formInfo, eChPosition.MF);
		LoadPos(formInfo, eChPosition.DF);
		LoadPos(formInfo, eChPosition.GK);
		SetAce(formInfo.AcePosition, formInfo.AceFormationIdx, true);
	}

	/// <summary>
	/// GK has only slot 0, while the other positions use 0 to 2. Slot objects must be named like
	/// FW0 or GK0 for SetCardInFormation to find them.
	/// </summary>
	void LoadPos(TeamFormation formInfo, eChPosition pos)
	{
		for (int i = 0; i < (pos == eChPosition.GK ? 1 : 3); ++i)
			SetCardInFormation(formInfo.GetCard(pos, i), pos, i);
	}

	/// <summary>
	/// Looks up the match, applies the raid level, and builds a virtual friend card from the
	/// match's hero or supporter at level raidLv. The card shows in the friend slot, and the
	/// FriendInfo is later passed to the team formation view.
	/// </summary>
	public void SetMatchAndFriend(int matchID, int raidLv, bool isHero)
	{
		m_MatchInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchID) as RMatch;
		m_MatchInfo.SetRaidLv(raidLv);

		InvenCard card = new InvenCard(0, isHero ? m_MatchInfo.match_hero : m_MatchInfo.match_supporter, (ushort)raidLv, 0, 0, 0, 0, 0, 0, 0);
		m_FriendInfo = new FriendInfo(card, isHero ? FriendInfo.FriendState.VIRTUAL_HERO : FriendInfo.FriendState.VIRTUAL_NORMAL);
		m_FriendContent.CardInfo = card;
		m_FriendContent.IsHero = isHero;
	}

	/// <summary>
	/// Remembers the clicked card for later placement or joining. In CREATE the slots are focused
	/// as targets and the popup offers auto-deploy, with FormationFocusOff passed as its last
	/// callback. In JOIN the popup offers a select button that leads to the confirmation box.
	/// </summary>
	void OnClickListContent(CardListUIContent listContent)
	{
		m_CurSelCardListContent = listContent;

		if (CurState == AllStarFormationState.CREATE)
		{
			FormationFocusOnAvailablePos(listContent.CardInfo.CharInfo.Ch_Position);

			m_CardManagePopupUI.ResetPos(true);
			m_CardManagePopupUI.Open(listContent.CardInfo,
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_auto_deploy"),
				() => { AutoDeployCard(listContent); },
				true,
				FormationFocusOff);
		}
		else if (CurState == AllStarFormationState.JOIN)
		{
			m_CardManagePopupUI.ResetPos(false);
			m_CardManagePopupUI.Open(listContent.CardInfo,
				SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_select"),
				OnSelectCard);
		}
	}

	void OnSelectCard()
	{
		MsgBoxManager.Instance.MsgBoxYN_AllStar.Open(
			new System.Action(OnSelectCardConfirm),
			"ui_rmatch_player_select", "ui_rmatch_confirm", null, null, false);
	}

	/// <summary>
	/// Sends the join only when a card is selected and the room has a reserved slot, using the
	/// card's handle and the reserved index as the join position.
	/// </summary>
	void OnSelectCardConfirm()
	{
		if (m_CurSelCardListContent != null && EnterRoomInfo != null && EnterRoomInfo.my_reservation_index != -1)
		{
			CS_AllStarJoin req = new CS_AllStarJoin();
			req.room_sid = EnterRoomInfo.room_sid;
			req.card_sid = m_CurSelCardListContent.CardInfo.Handle;
			req.reserved_join_pos = (byte)EnterRoomInfo.my_reservation_index;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
		}
	}

	/// <summary>
	/// A successful join leaves the screen through the menu's back step.
	/// </summary>
	void OnRecv_SC_AllStarJoin(SC_AllStarJoin msg)
	{
		MenuMain.instance.onGotoBack();
	}

	void OnRecv_SC_AllStarJoinFail(SC_AllStarJoinFail msg)
	{
	}

	/// <summary>
	/// Only JOIN has anything to undo: the server is told to cancel before the screen is left. In
	/// other states nothing happens.
	/// </summary>
	private void BackBtnClick()
	{
		if (CurState == AllStarFormationState.JOIN)
		{
			CS_AllStarJoinCancel req = new CS_AllStarJoinCancel();
			req.room_sid = EnterRoomInfo.room_sid;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
			MenuMain.instance.onGotoBack();
		}
	}

	/// <summary>
	/// Asks the model for the first open slot that fits the card; NONE or -1 means there is none,
	/// and nothing happens. Otherwise it acts as a click on that slot object, so it passes the same
	/// focus check as a manual placement.
	/// </summary>
	void AutoDeployCard(CardListUIContent listContent)
	{
		eChPosition pos;
		int idx;
		m_TeamFormationInfo.GetFirstAvailablePosIdx(listContent.CardInfo.CharInfo, out pos, out idx);

		if (pos != eChPosition.NONE && idx != -1)
		{
			OnClickContent(m_FormationParentObj.transform.FindChild(pos.ToString() + idx.ToString()).gameObject);
		}
	}


	#region Formation

	/// <summary>
	/// Places the selected card only in CREATE and only on a focused slot. The card is written to
	/// the slot and model first, so SetAce then reads the new card as the ace. FormationFocusOff
	/// also clears the selection, so it must come after the card is read. Then the room panel
	/// closes and the team formation view opens with the match, friend and model.
	/// </summary>
	void OnClickContent(GameObject formContentObj)
	{
		if (CurState != AllStarFormationState.CREATE)
		{
			return;
		}

		FormationUIContent formContent = formContentObj.GetComponent<FormationUIContent>();

		if (formContent != null && formContent.IsFocused)
		{
			SetCardInFormation(m_CurSelCardListContent.CardInfo, formContent.m_Position, formContent.m_Index, true);
			SetAce(formContent.m_Position, formContent.m_Index, true, true);
			
			if(m_CardManagePopupUI.IsOpened)
				m_CardManagePopupUI.Close(false, false);

			FormationFocusOff();
			MenuMain.instance.AllStarRoomPanel.Close();
			MenuMain.instance.teamformationView.SetViewSafe(eCONTENT.ALLSTAR, eCHAPTER.ALLSTAR, null, m_MatchInfo, m_FriendInfo, m_TeamFormationInfo, true);
		}
	}

	/// <summary>
	/// Clears the selection and every focus and lock flag, including slots on inactive objects,
	/// which FormationFocusOn skips.
	/// </summary>
	void FormationFocusOff()
	{
		m_CurSelCardListContent = null;

		FormationUIContent[] formContentList = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>(true);
		foreach (FormationUIContent formContent in formContentList)
		{
			formContent.IsFocused = false;
			formContent.IsLock = false;
		}
	}

	/// <summary>
	/// Focuses only the active slot that matches pos and idx; every other active slot loses focus.
	/// </summary>
	public void FormationFocusOn(eChPosition pos, int idx)
	{
		FormationUIContent[] formContentList = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>();
		foreach (FormationUIContent formContent in formContentList)
		{
			formContent.IsFocused = formContent.m_Position == pos && formContent.m_Index == idx;
		}
	}

	/// <summary>
	/// Locks every slot, active or not, that is not currently focused, so it must run after
	/// FormationFocusOn.
	/// </summary>
	void LockAllFormationsExcludeFocused()
	{
		FormationUIContent[] formContentList = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>(true);
		foreach (FormationUIContent formContent in formContentList)
		{
			formContent.IsLock = !formContent.IsFocused;
		}
	}

	void FormationFocusOnAvailablePos(eChPosition pos)
	{
		FormationUIContent[] formContentList = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>();
		foreach (FormationUIContent formContent in formContentList)
		{
			formContent.IsFocused = true;
		}
	}

	/// <summary>
	/// Shows the card in the slot and redraws its sort category. Only isByPlayer also writes to the
	/// model, so loading a formation does not rewrite it.
	/// </summary>
	void SetCardInFormation(InvenCard card, eChPosition pos, int idx, bool isByPlayer = false)
	{
		FormationUIContent formContent = m_FormationParentObj.transform.FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();

		formContent.CardInfo = card;
		formContent.PrintCategory(m_CardListUI.SortCategory);

		if (isByPlayer)
		{
			m_TeamFormationInfo.SetCard(card, pos, idx);
		}
	}

	/// <summary>
	/// NONE or -1 means the formation has no ace, so nothing is marked. With isByPlayer, the
	/// model's ace becomes whatever card the slot holds at that moment.
	/// </summary>
	void SetAce(eChPosition pos, int idx, bool flag, bool isByPlayer = false)
	{
		if (pos == eChPosition.NONE || idx == -1)
			return;

		FormationUIContent formContent = m_FormationParentObj.transform.FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();
		formContent.IsAce = flag;

		if (isByPlayer)
		{
			m_TeamFormationInfo.Ace = formContent.CardInfo;
		}
	}

	#endregion
}
