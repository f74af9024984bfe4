/*
 * Displays the in-battle menu. Start labels both sides and fills each side's ace panel, plus the
 * user's supporter panel, from BattleInfo. Play closes the popup, and the back button does the
 * same while the popup is enabled. Stop gives up the match: it hides the menu, resets the cards,
 * sends a zero-score completion message chosen by content type, and loads the main scene.
 */
using UnityEngine;

//! 전투 메뉴 팝업
public class BattleMenuPopup : MonoBehaviour
{
	public Transform m_ParentUser;
	public Transform m_ParentRival;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

	void Start()
	{
		UILabel LabelAceText = m_ParentUser.Find("LabelAce").GetComponent<UILabel>();
		LabelAceText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_menu_ace_ally");
		UILabel LabelAceText2 = m_ParentRival.Find("LabelAce").GetComponent<UILabel>();
		LabelAceText2.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_menu_ace_enemy");

		// 유저, 상대
		User UserPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
		User RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;
		SetAceSkillInfo(m_ParentUser, UserPlayer, Singleton<BattleInfo>.Instance.Friend);
		SetAceSkillInfo(m_ParentRival, RivalPlayer);
	}

	// 에이스,서포터 셋팅
	private void SetAceSkillInfo(Transform Parent, User player, FriendInfo Friend = null)
	{
		Transform Ace = Parent.Find("Ace0");

		// 에이스카드 정보
		Card CardAce = player.GetAceCard();
		UISprite SprThumb = Ace.Find("SprThumb").GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumb, CardAce.data.CharInfo, true);
		UILabel LabelName = Ace.Find("LabelName").GetComponent<UILabel>();
		UILabel LabelDesc = Ace.Find("LabelDesc").GetComponent<UILabel>();
		// 상대방은 무조건 첫번째 에이스 정보만 나와야함
		if (player is Player)
		{
			if (CardAce.data.AceSkill != null)
			{
				LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(CardAce.data.AceSkill.Sk_na_id_Symbol);
				LabelDesc.text = CardAce.data.AceSkill.GetDescStr(CardAce.data.Lv, 1);
			}
			else
				Ace.gameObject.SetActive(false);
		}
		else
		{
            Skill skill = null;  
            // For the rival, league matches take the skill from the rival's ace card, and other
            // modes look it up by the match's ace skill id; the skill is described at level 1, and
            // the panel shows only if a skill is found.
            if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
            {
                skill = player.GetAceCard().data.AceSkill;
            }
            else
            {
			    skill = SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<BattleInfo>.Instance.BattleMatch.match_player_ace_skill);
            }

			if (skill != null)
			{
				LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol);
				LabelDesc.text = skill.GetDescStr(1, 1);
                Ace.gameObject.SetActive(true);
			}
			else
			{
				LabelName.text = string.Empty;
				LabelDesc.text = string.Empty;
                Ace.gameObject.SetActive(false);
			}
		}

		Ace = Parent.Find("Ace1");
		// 서포터 카드, 상대방일땐 없음
		if (Friend != null && Friend.State != FriendInfo.FriendState.ADVENTURER)
		{
			Ace.gameObject.SetActive(true);
			SprThumb = Ace.Find("SprThumb").GetComponent<UISprite>();
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumb, Friend.CardInfo.CharInfo, true);
			LabelName = Ace.Find("LabelName").GetComponent<UILabel>();
			LabelDesc = Ace.Find("LabelDesc").GetComponent<UILabel>();

			if (Friend.CardInfo.AceSkill != null)
			{
				LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(Friend.CardInfo.AceSkill.Sk_na_id_Symbol);
				LabelDesc.text = Friend.CardInfo.AceSkill.GetDescStr(Friend.CardInfo.Lv, 1);
			}
			else
				Ace.gameObject.SetActive(false);
		}
		else
		{
			Ace.gameObject.SetActive(false);
		}
	}

	void StopBtnClick()
	{
		// The menu is hidden and the cards are reset before the result is sent, and the scene load
		// comes last.
		gameObject.SetActive(false);

		// 우측 승무원 돌려주고
		Singleton<BattleInfo>.Instance.InitAllCards();

		// 전투 포기 결과 전송
		SendBattleStopResult();
		// A given-up tutorial match is handed to the tutorial as lost, as the result popup hands a played one.
		if (TutorialManager.CreateInstance)
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = (int)eSTAGERESULT.LOSE;

		// 메인으로 돌아가
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
	}

	void PlayBtnClick()
	{
		gameObject.SetActive(false);

		GameObject.Destroy(this.gameObject);
		// Clears the manager's reference after the popup is destroyed.
		PopupPanelManager.Instance.TransformMenu = null;
	}

    public void AppBackButtonClick()
    {
        PlayBtnClick();
    }

	// 전투 포기 결과 전송
	private void SendBattleStopResult()
	{
		// Colosseum results are sent only for CMatch or RMatch matches; other colosseum matches
		// fall through to the league check and then to CS_MatchComplete.
		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM
			&& (Singleton<BattleInfo>.Instance.BattleMatch is CMatch
				|| Singleton<BattleInfo>.Instance.BattleMatch is RMatch))
		{
			CS_ColosseumComplete msg = new CS_ColosseumComplete();
			msg.match_id = Singleton<ColosseumManager>.Instance.BattleMatchId;
			msg.point = 0;			//준우승 경우 클라에서 계산
			msg.lose_point = 0;
			msg.score = 0;
			msg.first_score = 0;
			// SelectedTeamIdx is turned into a zero-based id, so team 1 is sent as 0.
			msg.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
		}
		else if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
        {
            CS_GalaxyMatchComplete msg = new CS_GalaxyMatchComplete();
            // A league give-up sends result 2 with zero scores against the current target slot,
            // then clears the last played partner.
            msg.result = 2;
            msg.target_sid = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo().sid;
            msg.match_score = 0;
            msg.first_score = 0;
            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);

			Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
        }
		else
		{
			CS_MatchComplete msg = new CS_MatchComplete();
			msg.match_id = Singleton<BattleInfo>.Instance.BattleMatch.match_id;
			msg.point = 0;			//준우승 경우 클라에서 계산
			msg.lose_point = 0;
			msg.score = 0;
			msg.first_score = 0;
			msg.team_id = (byte)(Singleton<BattleInfo>.Instance.SelectedTeamIdx - 1);
			msg.ismvp = 0;
			msg.isletha_finish	= 0;
			msg.isspeedgame		= 0;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
		}
	}
}
