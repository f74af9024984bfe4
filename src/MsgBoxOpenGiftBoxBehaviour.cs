/*
 * Gift box reward track. LoadInfo fills one slot per index from CashPriceManager's history of
 * received rewards. Slots below the history count show the reward received. The slot at the
 * history count is the next box, openable once its cooldown has passed. Later slots are dimmed.
 * The open button only sends CS_UseGiftBox, so the slots change only when LoadInfo runs again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MsgBoxOpenGiftBoxBehaviour : MonoBehaviour
{
    public List<GameObject> m_RewardObjList;

    #region AppBackButton
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #endregion

    public void Open()
    {
        this.gameObject.SetActive(true);

        LoadInfo();
    }

    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    public void LoadInfo()
    {
        // Does nothing while hidden, so it can be called at any time; Open calls it after showing.
        if (!this.gameObject.activeSelf) return;

        List<RewardData> curGetList = CashPriceManager.Instance.GiftBoxHistory;

        // Once set, every later slot takes the dimmed branch. With 2 rewards received and 5 slots:
        // slots 0-1 show rewards, slot 2 is the next box, and slots 3-4 are dimmed.
        bool isNONEAlreadyActivated = false;
        Transform itemTr = null;
        Transform curItemTr = null;

        for (int i = 0; i < m_RewardObjList.Count; ++i)
        {
            itemTr = m_RewardObjList[i].transform;

            // Slots after the next box show a dimmed box with no open button.
            if (isNONEAlreadyActivated)                                             // NONE이 한 번이라도 활성화 되었을 경우 (하위 인덱스에 대한 처리)
            {
                curItemTr = UIUtil.ActivateChildWithName(itemTr, "NONE");     // NONE 활성화

                curItemTr.Find("OpenBtn").gameObject.SetActive(false);

                UISprite spr = curItemTr.Find("RewardIcon").GetComponent<UISprite>();
                spr.spriteName = "giftBox_mini_off";
                spr.alpha = 0.5f;
            }
            else if (curGetList.Count == i)                              // 현재 인덱스가 열 수 있는 보상 바로 다음에 수령하는 보상일 경우
            {
                curItemTr = UIUtil.ActivateChildWithName(itemTr, "NONE");     // NONE 활성화

                curItemTr.Find("OpenBtn").gameObject.SetActive(
                    CashPriceManager.Instance.GiftBoxCooldownTm.CompareTo(DateTime.Now) <= 0);
                UISprite spr = curItemTr.Find("RewardIcon").GetComponent<UISprite>();
                spr.spriteName = "giftBox_mini_on";
                spr.alpha = 1f;

                isNONEAlreadyActivated = true;
            }
            else                                                                    // 나머지 인덱스에 대해
            {
                RewardData data = curGetList[i];
                // The child named after the reward type is activated, so each type needs a child
                // with that name.
                curItemTr = UIUtil.ActivateChildWithName(itemTr, data.RewardType.ToString());   // 해당 데이터 타입을 활성화                

                UILabel lbl = curItemTr.Find("RewardLabel").GetComponent<UILabel>();
                if (curItemTr != null && lbl != null)
                {
                    switch (data.RewardType)
                    {
                        case eRewardType.GOLD:
                            lbl.text = string.Format(DBManager.Instance.GetText("dailyevent_reward_Gold"), data.Val);
                            break;
                        case eRewardType.GP:
                            lbl.text = string.Format(DBManager.Instance.GetText("dailyevent_reward_GP"), data.Val);
                            break;
                        case eRewardType.CASH:
                            lbl.text = string.Format(DBManager.Instance.GetText("dailyevent_reward_CRY"), data.Val);
                            break;
                        case eRewardType.ITEM:
                            Item item = DBManager.Instance.GetItem(data.Val);
                            // Item rewards draw their icon through a SpiritStone built from the
                            // item key.
                            curItemTr.Find("RewardIcon").GetComponent<SpiritStoneBehaviour>().StoneInfo = new SpiritStone(0, item.Key, 0);
                            lbl.text = DBManager.Instance.GetText(item.It_na_id_Symbol);
                            break;
                        case eRewardType.CARD:
                            Character c = DBManager.Instance.GetCharacter(data.Val);
                            ResourceManager.Instance.SetCharThumbnailImgSpr(curItemTr.Find("RewardIcon").GetComponent<UISprite>(),
                                                                            c,
                                                                            true);
                            lbl.text = DBManager.Instance.GetText(c.Ch_Name_ID_Symbol);
                            break;
                    }
                }
            }
        }
    }

    private void OnClickOpenBtn()
    {
        CS_UseGiftBox packet = new CS_UseGiftBox();

        NetworkManager.Instance.ReqSendMsg(packet);
    }    
}
