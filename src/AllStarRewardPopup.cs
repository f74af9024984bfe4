/*
 * Popup for all-star match rewards. Open resets the slide tween, shows the win or lose controls
 * and asks the server for reward details. The SC_AllStarReward reply fills the basic reward card
 * and, on a win, the finder card and the ranked contributor rows, then slides the popup in and
 * reveals the rows' boxes one by one. The get button sends a claim carrying the player's rank, and
 * that reply lists the received cards in a message box before the popup leaves. Each receiver is
 * registered just before its request and deregistered on reply or when the popup is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllStarRewardPopup : MonoBehaviour {	
	public UILabel									m_TitleLabel			= null;
	public GameObject								m_WinCtrlsObj			= null;
	public GameObject								m_LoseCtrlsObj			= null;
	public CardRewardBehaviour						m_BasicReward_Win		= null;
	public CardRewardBehaviour						m_BasicReward_Lose		= null;
	public CardRewardBehaviour						m_FinderReward			= null;
	public List<AllStarRankInfoBehaviour>			m_RankInfoList			= null;
	public GameObject								m_GetBtnObj				= null;
	public MsgBoxRewardBehaviour					m_MsgBoxReward			= null;


	/// <summary>
	/// Set in Open and read later by both reply handlers and by GetMyRank.
	/// </summary>
	private bool									m_IsWin					= false;
	private long									m_RoomSID				= 0;

	
	public void Open(long room_sid, int matchID, bool isWin)
	{
		TweenPosition tween = this.gameObject.GetComponent<TweenPosition>();
		// Snapping to the start position makes every open slide in from the same place; clearing
		// onFinished drops a handler left by an earlier open, such as the close handler that
		// deactivates the popup.
		tween.position = tween.from;
		tween.onFinished = null;

		this.gameObject.SetActive(true);

		Match info = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchID);
		this.m_TitleLabel.text = (info != null) ? SingletonBehaviour<DBManager>.Instance.GetText(info.match_na_id_Symbol) : string.Empty;

		this.m_IsWin = isWin;
		this.m_WinCtrlsObj.SetActive(isWin);
		this.m_LoseCtrlsObj.SetActive(!isWin);

		this.m_RoomSID = room_sid;
		// The claim button stays hidden until reward details arrive.
		this.m_GetBtnObj.SetActive(false);

		// Registering before sending ensures the reply has a receiver when it comes back.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_REWARD, this);
		CS_AllStarReward packet = new CS_AllStarReward();
		packet.room_sid = room_sid;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(packet);
	}

	private void OnDisable()
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_REWARD, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_GET_REWARD, this);
	}
	private void OnRecv_SC_AllStarReward(SC_AllStarReward msg)
	{
		// Deregistering at once makes this a one-shot handler for the current request.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_REWARD, this);

		CardRewardBehaviour cardReward = (this.m_IsWin) ? this.m_BasicReward_Win : this.m_BasicReward_Lose;
		cardReward.CardInfo = new InvenCard(0, msg.main_reward_card_id, msg.main_reward_card_lv);
		
		TweenPosition tweenPos = this.gameObject.GetComponent<TweenPosition>();

		if (this.m_IsWin)
		{
			this.m_FinderReward.CardInfo = new InvenCard(0, msg.creator_reward_card_id, msg.creator_reward_card_lv);

			foreach (var item in this.m_RankInfoList)
			{
				// All rows are hidden first; only entries in msg.cont are shown again. Ranks are
				// 1-based, so rank 1 fills m_RankInfoList[0], and entries with rank 0 or handle 0
				// are skipped.
				item.gameObject.SetActive(false);
			}
			foreach (var item in msg.cont)
			{
				if (item.rank > 0 && item.user_handle > 0)
				{
					this.m_RankInfoList[item.rank - 1].SetData(Util.GetStringTrimNull(item.nickname), item.user_handle, new InvenCard(0, item.contribution_reward_card_id, item.contribution_reward_card_lv));
				}
			}

			// On a win the boxes start revealing only after the slide-in ends; on a loss
			// onFinished stays null from Open.
			tweenPos.onFinished = (tween) => { StartCoroutine(ShowRewardBoxRoutine()); };
		}
		this.m_GetBtnObj.SetActive(true);
		tweenPos.Play(true);
		// Play forward followed by Reset restarts the slide from its beginning.
		tweenPos.Reset();
	}

	private IEnumerator ShowRewardBoxRoutine()
	{
		// Waits one frame before the first reveal.
		yield return null;

		foreach (var item in this.m_RankInfoList)
		{
			if (item.StartShowBox())
			{
				// Only rows that actually revealed add the 0.2 s pause, so three visible rows take
				// about 0.6 s in all and hidden rows cost nothing.
				yield return new WaitForSeconds(0.2f);
			}
		}
	}

	private void OnClickGetBtn()
	{
		// Hiding the button keeps the claim from being sent twice.
		this.m_GetBtnObj.SetActive(false);

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_GET_REWARD, this);
		CS_AllStarGetReward packet = new CS_AllStarGetReward();
		packet.room_sid = this.m_RoomSID;
		packet.my_contiribution_rank = this.GetMyRank();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(packet);
	}
	/// <summary>
	/// Counts list positions from 1 and returns the position of the active row holding the player's
	/// handle, so a player in the third row yields 3. A loss, or a player not listed, yields 0.
	/// </summary>
	private byte GetMyRank()
	{
		int myHandle = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle;

		byte iRetVal = 0;
		foreach (var item in this.m_RankInfoList)
		{
			iRetVal++;
			if (this.m_IsWin && item.gameObject.activeSelf && item.UserHandle == myHandle)
			{
				return iRetVal;
			}
		}

		return 0;
	}
	private void OnRecv_SC_AllStarGetReward(SC_AllStarGetReward msg)
	{
		if (msg.error_code != 0)
		{
			// On a nonzero error code nothing else happens, and the claim button stays hidden.
			return;
		}

		List<RewardData> rewardList = new List<RewardData>();
		// Each reward kind is added only when its card ID is above 0; the new-card flags count as
		// true only when equal to 1.
		if (msg.get_card_main_reward > 0)
		{
			rewardList.Add(new RewardData_Card(msg.get_card_main_reward, msg.get_card_lv_main_reward, msg.get_isnewcard == 1));
		}
		if (msg.creator_card_reward > 0)
		{
			rewardList.Add(new RewardData_Card(msg.creator_card_reward, msg.creator_card_reward_lv, msg.create_isnewcard == 1));
		}
		if (msg.contribution_card_reward > 0)
		{
			rewardList.Add(new RewardData_Card(msg.contribution_card_reward, msg.contribution_card_reward_lv, msg.contribution_isnewcard == 1));
		}
		

		if (rewardList.Count > 0)
		{
			// 팝업 띄운뒤 처리
			this.m_MsgBoxReward.OpenAllStarReward(rewardList, this.OnCloseMsgBoxReward);
		}
		else
		{
			// With nothing to show, the close step runs directly.
			this.OnCloseMsgBoxReward();
		}
	}

	private void OnCloseMsgBoxReward()
	{
		// Coming from battle, the popup posts a CheckInventory message for the next scene, loads
		// the main scene and frees unused assets.
		if ( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("CheckInventory", null);
			SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
			Resources.UnloadUnusedAssets();
		}
		else
		{
			// 보상 받은 뒤에도 다시 리스트 요청
			TweenPosition tween = this.gameObject.GetComponent<TweenPosition>();
			// Deactivating after the slide-out triggers OnDisable, which drops any receivers still
			// registered.
			tween.onFinished = (t) => { this.gameObject.SetActive(false); };
			tween.Play(false);
			SingletonBehaviour<NetworkManager>.Instance.ReqAllStarList();
		}
	}
}
