/*
 * Tutorial step that, on each physics tick, places the allowed-touch area and the TT_Arrow object
 * on the first card in the card-management list that is neither deployed nor a manager. It hides
 * itself once the card-management subscene is gone. Awake caches the list and grid transforms that
 * FixedUpdate reads.
 */
using UnityEngine;

public class STEP_ENCHANT10 : TutorialState
{
    Transform m_ParentCardList;
    Transform m_ParentScrollGrid;
    Vector3 m_ValidPos;

    void Awake()
    {
        Transform parent = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        Transform getScene = parent.Find("SubScene_CardManage").Find("CardManagePanel");
        m_ParentCardList = getScene.GetComponent<CardManageMain>().m_CardListUI.transform;
        m_ParentScrollGrid = m_ParentCardList.Find("ScrollPanel").Find("Grid");
    }

    void FixedUpdate()
    {
        Transform parent = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        Transform getScene = parent.Find("SubScene_CardManage");
        if (getScene == null)
        {
            ShowState(false);
            return;
        }

        // Local positions are summed down the hierarchy as list + grid + card, e.g. (0,100,0) +
        // (-200,0,0) + (150,-80,0) gives (-50,20,0).
        m_ValidPos = m_ParentCardList.localPosition + m_ParentScrollGrid.localPosition;
        Vector3 vBtnPos = Vector3.zero;
        foreach (Transform tf in m_ParentScrollGrid)
        {
            CardListUIContent sCard = tf.GetComponent<CardListUIContent>();

            if (!sCard.IsDeployed && !sCard.CardInfo.CharInfo.Ch_Position.IsManager())
            {
                vBtnPos = sCard.transform.localPosition;
                break;
            }
        }

        // If no card matches, vBtnPos stays zero, so the target falls on the grid origin.
        m_ValidPos += vBtnPos;

        SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(m_ValidPos);

        GameObject arrow = SingletonBehaviour<TutorialManager>.Instance.GetObject("TT_Arrow");
        if (arrow != null)
        {
            // Vector3.back * 50 moves the arrow 50 units toward -z from the target position.
            arrow.transform.localPosition = m_ValidPos + Vector3.back * 50.0f;
        }
    }
}
