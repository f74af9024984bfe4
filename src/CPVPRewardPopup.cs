/*
 * End-of-league reward popup. PVPPopListCall shows the popup and fills it from the
 * LeagueCompleteMsg stored in PVPLeagueManager. The reward and reset buttons both send
 * CS_GalaxyLeagueReward, and the reply handler closes and destroys the popup. Back-button
 * registration depends on CPVPPopListManager: the popup adds itself to the back-button list only
 * when the pop list does not hold it, and on disable it removes itself from the pop list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPVPRewardPopup : MonoBehaviour
{

    public Transform ParentGetPoint;
    public Transform ParentTotalPoint;
    public Transform ParentRewardGold;
    public Transform ParentRewardSpiritStone;
    public Transform ParentWinEffect;

    public UISprite SprIcon;
    public UILabel LabelLeague;
    public UILabel LabelStage;

    void OnEnable()
    {          
        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.AddObject(this);
        }        
    }

    void OnDisable()
    {          
        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this) == true)
        {
            Singleton<CPVPPopListManager>.Instance.Remove(this);
        }        
    }

    public void PVPPopListCall()
    {        
        gameObject.SetActive(true);

        // The score before this league is rebuilt by subtracting the earned score from the current
        // one; with 1200 now and 150 earned, 1050 picks the league name and icon. The variable
        // holds a score, not a league index.
        int nPrevLeague = (int)PVPLeagueManager.Instance.PVPScore - PVPLeagueManager.Instance.LeagueCompleteMsg.earn_score;
        LabelLeague.text = PVPLeagueManager.Instance.GetLeagueName(nPrevLeague);
        LabelStage.text = PVPLeagueManager.Instance.GetStageName(PVPLeagueManager.Instance.NowStage);

        SprIcon.spriteName = PVPLeagueManager.Instance.GetLeagueSpriteName(PVPLeagueManager.Instance.GetLeague(nPrevLeague));

        // The total label shows earn_match_score and the gained label shows earn_score, both from
        // the league result message, not from PVPScore.
        ParentTotalPoint.Find("LabelPoint").GetComponent<UILabel>().text = PVPLeagueManager.Instance.LeagueCompleteMsg.earn_match_score.ToString();
        ParentGetPoint.Find("LabelPoint").GetComponent<UILabel>().text = PVPLeagueManager.Instance.LeagueCompleteMsg.earn_score.ToString();

        ParentRewardGold.Find("LabelGold").GetComponent<UILabel>().text = PVPLeagueManager.Instance.LeagueCompleteMsg.earn_gold.ToString();

        // The reward stone is built from league_reward_item_id alone, with the other constructor
        // arguments set to 0.
        SpiritStone tmpStone = new SpiritStone(0, PVPLeagueManager.Instance.LeagueCompleteMsg.league_reward_item_id, 0);
        ParentRewardSpiritStone.Find("SpiritStone").GetComponent<SpiritStoneBehaviour>().StoneInfo = tmpStone;
        
        //우승 UI 연출
        ShowWinEffect();
    }

    void ShowWinEffect()
    {
        // Stage 1 is the winner's stage (GetStageName labels it victory), so the win effect
        // appears only for the league winner.
        bool IsWin = PVPLeagueManager.Instance.NowStage == 1 ? true : false;
        ParentWinEffect.gameObject.SetActive(IsWin);
    }

    void SendRewardMsg()
    {
        CS_GalaxyLeagueReward Req = new CS_GalaxyLeagueReward();
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_GALAXY_LEAGUE_REWARD, this);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(Req);
    }

    /// <summary>
    /// The popup stays open until the reply arrives. It is taken off the back-button list here only
    /// when it was added in OnEnable, which happens only when the pop list does not hold it.
    /// </summary>
    void RewardBtnClick()
    {
        SendRewardMsg();

        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.RemoveObject(this);
            AppBackButtonManager.Instance.Waiting = false;
        }
    }

    /// <summary>
    /// Like the reward button, but it also starts the battle reset on the loaded PVP sub-scene, if
    /// there is one. The reset starts without waiting for the reward reply.
    /// </summary>
    void ResetBtnClick()
    {
        SendRewardMsg();

        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this) == false)
        {
            AppBackButtonManager.Instance.RemoveObject(this);
            AppBackButtonManager.Instance.Waiting = false;
        }

        SubScene LeagueScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);

        if (LeagueScene != null)
        {
            GameListLEAGUEInfo obj = LeagueScene.GetComponent<GameListLEAGUEInfo>();
            obj.BattleResetBtnClick();
        }
    }

    void OnRecv_SC_GalaxyLeagueReward(SC_GalaxyLeagueReward msg)
    {
        // The popup closes on any reply; only a granted reward marks the league unfinished, so an
        // error reply leaves it to be claimed again.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_GALAXY_LEAGUE_REWARD, this);
        gameObject.SetActive(false);

        // OnDisable only clears the pop-list entry, so the back-button registration is removed
        // here explicitly.
        AppBackButtonManager.Instance.RemoveObject(this);

        if (msg.error_code == 1)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_result_reward_get", "ui_friend_server_error", null, null, false);
        }
        else
        {
            PVPLeagueManager.Instance.LeagueComplete = false;
        }

        Destroy(gameObject);
    }

    public void AppBackButtonClick()
    {        
    }
}
