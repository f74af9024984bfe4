/*
 * One row of the collection list. SetData fills the title, character slots and reward area from a
 * collection definition and the player's saved progress. The get button sends a reward request and
 * the story button opens the story popup. For a reward that is earned but not yet claimed, the
 * effect and text tweens alternate endlessly through callbacks set once in Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectionListItem : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UILabel m_CompleteLabel;
    public UILabel m_RewardValueLabel;

    public List<CollectionListCharacter> m_Characters;

    public GameObject m_RewardParentObj;
    public TweenAlphaGroup m_RewardBodyTw;
    public TweenAlphaGroup m_RewardTxtTw;
    public TweenAlphaGroup m_RewardCompleteEffTw;
    public GameObject m_GetCheckObj;

    static readonly Color CompleteColor = new Color(0.7019608f, 0.99607843f, 0.003921569f);
    static readonly Color NotCompleteColor = new Color(0.99215686f, 0.9254902f, 0.56078434f);

    public Collection CollectionInfo { get; private set; }
    bool m_IsInit;
    bool m_IsLeaderEvolutioned;

    void Init()
    {
        if (!m_IsInit)
        {
            // Each tween restarts the other when it finishes, so playing either one starts an
            // endless alternation between the effect and the text.
            m_RewardCompleteEffTw.onFinished = (tween) =>
            {
                m_RewardTxtTw.Play(true);
                m_RewardTxtTw.Reset();
            };
            m_RewardTxtTw.onFinished = (tween) =>
            {
                m_RewardCompleteEffTw.Play(true);
                m_RewardCompleteEffTw.Reset();
            };

            m_IsInit = true;
        }
    }


    public void SetData(Collection info, BasicCollection state)
    {
        Init();
        CollectionInfo = info;

        // Missing progress is treated as nothing collected: seven zero card states and reward 0.
        if (state == null)
        {
            state = new BasicCollection();
            state.id = info.Key;
            state.card = new byte[7];
        }

        m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(info.Col_Team_Id_Symbol);
        // A state of 2 in slot 0 is kept and passed on to the story popup.
        m_IsLeaderEvolutioned = state.card[0] == 2;

        bool bComplete = true;
        for (int i = 0; i < info.ColPlayerInfoList.Length; i++)
        {
            m_Characters[i].SetData(ref info.ColPlayerInfoList[i], state.card[i]);
            // Slots whose normal-form id is 0 are hidden and do not block completion. For example,
            // states 1, 2, 0 still count as complete when the third slot's id is 0.
            if (state.card[i] == 0 && info.ColPlayerInfoList[i].Col_Player_N != 0) bComplete = false;
        }

        // A reward rate of zero or below hides the whole reward area and clears the status text.
        if (info.Col_Rewordrate <= 0)
        {
            m_CompleteLabel.text = string.Empty;
            m_RewardParentObj.SetActive(false);
        }
        else
        {
            m_RewardParentObj.SetActive(true);

            m_CompleteLabel.color = bComplete ? CompleteColor : NotCompleteColor;

            if (bComplete)
            {
                m_CompleteLabel.color = CompleteColor;
                // Reward 0 shows the achieve text with the title, and any other value shows the
                // reward-gained text.
                m_CompleteLabel.text = state.reward == 0 ? 
                    string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_collection_achieve"), m_TitleLabel.text)
                    : SingletonBehaviour<DBManager>.Instance.GetText("ui_collection_reward_gain");
            }
            else
            {
                m_CompleteLabel.color = NotCompleteColor;
                m_CompleteLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_collection_advertisement"), m_TitleLabel.text, info.Col_Rewordrate);
            }

            m_RewardValueLabel.text = info.Col_Rewordrate.ToString();

            SetRewardState(bComplete, state.reward == 1);
        }
    }

    void SetRewardState(bool bComplete, bool isGetted)
    {
        // All three tweens are disabled first, so none keeps animating over the alpha values set
        // below.
        m_RewardBodyTw.enabled = false;
        m_RewardTxtTw.enabled = false;
        m_RewardCompleteEffTw.enabled = false;

        if (bComplete)
        {
            if (isGetted)
            {
                m_RewardCompleteEffTw.gameObject.SetActive(false);
                m_RewardBodyTw.alpha = 1;
                m_RewardTxtTw.alpha = 1;

                m_GetCheckObj.SetActive(true);
            }
            else
            {
                // Complete but unclaimed: the effect is shown and the Init alternation starts,
                // with the text beginning hidden.
                m_RewardCompleteEffTw.gameObject.SetActive(true);
                m_RewardCompleteEffTw.Play(true);
                m_RewardCompleteEffTw.Reset();

                m_RewardTxtTw.alpha = 0;

                m_GetCheckObj.SetActive(false);
            }


        }
        else
        {
            m_RewardCompleteEffTw.gameObject.SetActive(false);
            // Incomplete: the body and text are dimmed to 30% alpha.
            m_RewardBodyTw.alpha = 0.3f;
            m_RewardTxtTw.alpha = 0.3f;

            m_GetCheckObj.SetActive(false);
        }
    }


    void OnClickGetBtn()
    {
        // This only sends the request; the row itself is not updated here.
        CS_CollectionReward msg = new CS_CollectionReward();
        msg.id = CollectionInfo.Key;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    void OnClickStoryBtn()
    {
        if(MenuMain.instance != null && MenuMain.instance.CollectionPanel.gameObject.activeSelf)
        {
            MenuMain.instance.CollectionPanel.OpenCollectionPopup(CollectionInfo, m_IsLeaderEvolutioned);    
        }
    }

}
