/*
 * Match buttons that show extra state for the all-star and colosseum modes. The base Reset does
 * nothing. Each subclass's Reset hides its controls, asks the server for data and fills the
 * controls in when the answer arrives: ALLSTAR through a callback to OnRecvData, COLOSSEUM through
 * a receiver registered for SC_COLOSSEUM_INFO. The all-star button also counts down the room time
 * every fixed step and refreshes itself when the time runs out.
 */
using UnityEngine;
using System;

public class MatchButtonInfo : MonoBehaviour
{
    public virtual void Reset()
    {

    }
}

public class MatchButtonInfoALLSTAR : MatchButtonInfo
{
    public GameObject m_AllCtrlsObj;
    public GameObject m_CanCreateRoomCtrlsObj;
    public GameObject m_CreatedRoomCtrlsObj;
    public GameObject m_HideIfMatchBtnOnCtrlsObj;

    public UISprite m_MainIcon;
    public UISpriteAnimation m_AllStarMainIconAni;

    public UILabel m_TimeLabel;
    public UILabel m_CurJoinCntLabel;
    public UILabel m_TeamCntValLabel;

    public UIButton m_MatchBtn;
    public GameObject m_MatchStartEffCtrlsObj;

    public bool m_IsGameListInfo;

    public override void Reset()
    {
        m_AllCtrlsObj.SetActive(false);
        // The controls stay hidden until OnRecvData runs with fresh room data.
        Singleton<MatchManager>.Instance.Send_CS_MyAllStar(OnRecvData);
    }

    public void OnRecvData()
    {
        m_AllCtrlsObj.SetActive(true);

        bool isExistPowerfulEnemy = Singleton<FlagManager>.Instance.IsAppearPowerfulEnemy;
        bool isCreatedRoom = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.IsExist;

        // For example, an enemy with no room hides the static icon and shows the animation, the
        // can-create controls and the timer, and the match button reads team formation. Once a
        // room exists, the created-room controls replace the can-create ones and the label becomes
        // start.
        bool isEnemyOrCreatedRoom = isExistPowerfulEnemy || isCreatedRoom;
		m_MainIcon.gameObject.SetActive(!isEnemyOrCreatedRoom);
		m_AllStarMainIconAni.gameObject.SetActive(isEnemyOrCreatedRoom);
		if (m_AllStarMainIconAni.gameObject.activeSelf)
		{
			m_AllStarMainIconAni.Reset();
		}

        m_CanCreateRoomCtrlsObj.SetActive(isExistPowerfulEnemy && !isCreatedRoom);
        if (m_CanCreateRoomCtrlsObj.activeSelf)
        {
            TweenAlpha twAlpha = m_CanCreateRoomCtrlsObj.GetComponent<TweenAlpha>();
            twAlpha.Play(true);
            twAlpha.Reset();
        }

        m_CreatedRoomCtrlsObj.SetActive(isCreatedRoom);
        m_TimeLabel.gameObject.SetActive(isExistPowerfulEnemy || isCreatedRoom);
        if (m_TimeLabel.gameObject.activeSelf)
            UpdateTime();

        if (isCreatedRoom)
        {
            m_CurJoinCntLabel.text = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.JoinCnt.ToString();
            // The start effect needs the game-list variant and a join count of at least 10.
            m_MatchStartEffCtrlsObj.SetActive(m_IsGameListInfo && Singleton<MatchManager>.Instance.MyAllStarRoomInfo.JoinCnt >= 10);
            if (m_MatchStartEffCtrlsObj.activeSelf)
            {
                TweenAlpha twAlpha = m_MatchStartEffCtrlsObj.GetComponent<TweenAlpha>();
                twAlpha.Play(true);
                twAlpha.Reset();
            }
        }

        m_TeamCntValLabel.text = Singleton<MatchManager>.Instance.OtherAllStarRoomCnt.ToString();

        // The match button appears only in the game-list variant, and only while an enemy or a
        // room exists. The hide-if controls are shown exactly when the button is not.
        m_MatchBtn.gameObject.SetActive(m_IsGameListInfo && (isExistPowerfulEnemy || isCreatedRoom));
		m_HideIfMatchBtnOnCtrlsObj.SetActive(!m_MatchBtn.gameObject.activeSelf);
        if (m_MatchBtn.gameObject.activeSelf)
        {
            m_MatchBtn.GetComponentInChildren<UILabel>().text =
                 SingletonBehaviour<DBManager>.Instance.GetText(isCreatedRoom ? "ui_rmatch_start" : "ui_rmatch_teamform");
        }
    }

    void FixedUpdate()
    {
        if (m_TimeLabel.gameObject.activeSelf)
            UpdateTime();
    }

    void UpdateTime()
    {
        TimeSpan remainTime = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.EndTime - DateTime.Now;
        // On expiry the room info and the enemy flag are cleared and OnRecvData reruns. If both
        // then read false, the time label is hidden and FixedUpdate stops calling this.
        if (remainTime.TotalSeconds <= 0)
        {
            remainTime = TimeSpan.Zero;
            Singleton<MatchManager>.Instance.MyAllStarRoomInfo.Clear();
            Singleton<FlagManager>.Instance.ClearPowerfulEnemy();
            OnRecvData();
            return;
        }
        
        // Only the hours, minutes and seconds components are shown, so 1 h 5 min 9 s appears as
        // 1:05:09.
        m_TimeLabel.text = string.Format("{0}:{1:d2}:{2:d2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
    }

    void OnClickMatchBtn()
    {
        // The click is forwarded only when the current game list is the all-star one.
        GameListALLSTAR gameList = MenuMain.instance.CurGameList as GameListALLSTAR;
        if (gameList != null)
        {
            gameList.OnClickMatchBtn();
        }
    }
}

public class MatchButtonInfoCOLOSSEUM : MatchButtonInfo
{
    public GameObject m_RankObj;
    public UILabel m_RankLabel;
    public UILabel m_RemainTimeLabel;

    public override void Reset()
    {
        m_RankObj.SetActive(false);
        m_RemainTimeLabel.gameObject.SetActive(false);

        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        CS_ColosseumInfo msg = new CS_ColosseumInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);        
    }

    void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset)
    {
        // Deregistering first means only the first SC_COLOSSEUM_INFO reply after each Reset
        // updates this button.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);

        m_RankObj.SetActive(true);
        m_RemainTimeLabel.gameObject.SetActive(true);
        int rank = Singleton<ColosseumManager>.Instance.Rank;
        // A rank of 0 or less shows the unranked text instead of the formatted rank.
        m_RankLabel.text = rank > 0 ? string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), rank) : SingletonBehaviour<DBManager>.Instance.GetText("ui_main_ranking_0");
        m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime("ui_arena_season_end_time", Singleton<ColosseumManager>.Instance.RemainMinutes);
    }
}
