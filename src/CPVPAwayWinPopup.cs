/*
 * Shows the PVP away-win reward popup and links it to two shared lists: the PVP popup queue and
 * the back-button list. The queue calls PVPPopListCall by name when this popup is its newest
 * entry, which activates the popup and fills the labels from the league manager's away-reward
 * message. Closing hides the popup first, so OnDisable drops it from the queue and the next queued
 * popup shows; it then clears AwayReward and destroys the object.
 */
using UnityEngine;

public class CPVPAwayWinPopup : MonoBehaviour {
	   
    public UILabel LabelDesc;
    //PVP 원정 승리 보상 팝업 전용 스크립트
    public UILabel LabelGold;
    public UILabel LabelPrev;
    public UILabel LabelNext;


    void OnEnable()
    {
        if (!Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
        {
            AppBackButtonManager.Instance.AddObject(this);
        }
    }

    void OnDisable()
    {
        if (Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
        {
            Singleton<CPVPPopListManager>.Instance.Remove(this);
        }
    }

    public void PVPPopListCall()
    {
        gameObject.SetActive(true);

        LabelDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_win_reward"), Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.away_win_cnt);

        int nGoldPlus = Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.total_gold_reward;
        LabelGold.text = nGoldPlus.ToString();
        // The code treats current gold as already including the reward, so the before value
        // subtracts it: gold 1500 with a reward of 300 shows 1200 before and 1500 after.
        LabelPrev.text = (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold - nGoldPlus).ToString();
        LabelNext.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold.ToString();
    }
    
    void CloseBtnClick()
    {
        gameObject.SetActive(false);
        //위에 팝업이 있는 경우에 작동함
        if (!Singleton<CPVPPopListManager>.Instance.IsHaveObject(this))
        {
            AppBackButtonManager.Instance.RemoveObject(this);
        }

        Singleton<PVPLeagueManager>.Instance.AwayReward = false;
        
        GameObject.Destroy(gameObject);
    }


    // AppBackButton Mode List에서 실행되는 함수 // 중복되나 사용 위치가 달라서 분리해서 제작했습니다.
    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
