/*
 * Box showing a friend target's nickname, card and stats. Open picks one of two modes:
 * confirm-only for existing friends, or request mode, where yes sends CS_FriendRequest and can
 * advance two tutorial steps. Open then renders at once. The optional close callback runs on yes
 * in both modes and also on the close button.
 */
using CustomLog;
using UnityEngine;

public class MsgBoxYN_ReqFriendBehaviour : MsgBoxYNBehaviour
{
	public CardListUIContent m_CardContent;
	public CardStatCtrls m_CardStatCtrls;
	public UILabel m_GetFpLabel;
	public UILabel m_CurFpLabel;

	FriendInfo m_ReqTarget;

	bool m_IsAlreadyFriend;

	System.Action m_OnCloseWndFunc;

	public void Open(FriendInfo target, System.Action onCloseWndFunc = null)
	{
		this.gameObject.SetActive(true);
		m_OnCloseWndFunc = onCloseWndFunc;

		m_ReqTarget = target;
		m_IsAlreadyFriend = target.State == FriendInfo.FriendState.ALREADY_FRIEND;

		if (m_IsAlreadyFriend)
		{
			// In this mode yes only runs the close callback, and the no text id is not changed
			// here.
			m_OnClickYesBtnFunc = onCloseWndFunc;
			m_YesTextID = "ui_ch_button_confirm";
			m_DescID = string.Empty;
		}
		else
		{
			m_OnClickYesBtnFunc = OnReqFriend;
			// The combined delegate runs OnReqFriend first and then the close callback. Adding
			// null leaves only OnReqFriend.
			m_OnClickYesBtnFunc += onCloseWndFunc;

			m_YesTextID = "ui_friend_yes";
			m_NoTextID = "ui_friend_no";
			m_DescID = "ui_friend_apply";
		}

		Render();
	}

	protected override void OnClickCloseBtn()
	{
		if (m_OnCloseWndFunc != null)
		{
			m_OnCloseWndFunc();
		}
		
		base.OnClickCloseBtn();
	}

	protected override void Render()
	{
		base.Render();

		m_TitleLabel.text = m_ReqTarget.NickName;

		m_CardContent.CardInfo = m_ReqTarget.CardInfo;
		m_CardContent.PrintCategory (CardListUI.eSortCategory.LV);

		m_CardStatCtrls.Print(m_ReqTarget.CardInfo);

		// The friendship gain shows 10 for existing friends and 5 otherwise. Current FP is shown
		// against 10000.
		m_GetFpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_friendship_gain"), m_IsAlreadyFriend ? 10 : 5);
		m_CurFpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_friendship_now"), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.FP, 10000);
	}

	private void OnReqFriend()
	{
		CS_FriendRequest sendMsg = new CS_FriendRequest();
		
		sendMsg.target_account_sid = m_ReqTarget.SID;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg);

		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH14))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if(TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH_4_18_2))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}
}
