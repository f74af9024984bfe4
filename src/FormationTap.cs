/*
 * Runs the team formation screen: five team formations in a scrolling grid, with a card list used
 * to place, replace and remove cards, choose each team's ace and run auto-deploy. Card edits go
 * through SetCardInFormation and ace edits through SetAce. Both update the slot widgets, and when
 * the player made the change they also update the matching TeamFormation model. The selected team
 * number is the shared state: changing it clears slot focus, syncs TeamFormationManager.CurTeamIdx
 * and refreshes the list, cost and capacity. OnEnable hooks the shared card list, and OnDisable
 * unhooks it and saves formations and inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationTap : MonoBehaviour
{
    public UIGrid m_Grid;

    /// <summary>
    /// Page indicator sprites in team order; the team setter leaves only the one for the current
    /// team active.
    /// </summary>
    public List<UISprite> m_TeamIdxSpots;
    /// <summary>
    /// Formation objects in team order, indexed by team number minus one, used as grid focus
    /// targets.
    /// </summary>
    public List<GameObject> m_TeamObjList;

    public MainArrowIcon m_LeftArrow;
    public MainArrowIcon m_RightArrow;

    public CardListUI m_CardListUI;
    public CardManagePopupUI m_CardManagePopupUI;

    public UILabel m_CurCostLabel;
    public UILabel m_MaxCostLabel;

    public UILabel m_TeamCapacityLabel;
    public GameObject m_TeamCapacityQuestionObj;
    public TeamCapacityPopup m_TeamCapacityPopup;

    /// <summary>
    /// Team number from 1 to 5. It starts at 0, so the first assignment of a team number in Start
    /// always passes the setter's change check.
    /// </summary>
    private sbyte m_TeamIdx;
    /// <summary>
    /// Grid child for the current team, named by its team number; slot lookups and focus changes
    /// default to it.
    /// </summary>
    private GameObject m_CurFormationObj;

    private sbyte TeamIdx
    {
        get { return m_TeamIdx; }
        set
        {
            // Assigning the same team again does nothing, so the list, cost and capacity are not
            // refreshed twice.
            if (m_TeamIdx != value)
            {
                FormationFocusOff();

                // Spots are matched 1-based, so for team 3 only the third sprite stays active.
                for (int i = 1; i <= m_TeamIdxSpots.Count; ++i)
                {
                    m_TeamIdxSpots[i - 1].gameObject.SetActive(i == value);
                }

                m_TeamIdx = value;
                // The manager's index is written before OnAfterTeamChanged, which reads CurTeamIdx
                // and CurTeamFormation from the manager.
                TeamFormationManager.Instance.CurTeamIdx = value;
                m_CurFormationObj = GetFormationObj(value);

                OnAfterTeamChanged();
            }
        }
    }

    private int m_CurCost;
    /// <summary>
    /// Setting the cost also refreshes the cost labels, so assign this property rather than
    /// m_CurCost.
    /// </summary>
    private int CurCost
    {
        get { return m_CurCost; }
        set
        {
            m_CurCost = value;
            RefreshCost();
        }
    }

    public static FormationTap Instance { get; private set; }

    /// <summary>
    /// List entry whose card is waiting to be placed; it is set when an undeployed card is tapped
    /// and cleared whenever focus is turned off.
    /// </summary>
    private CardListUIContent m_CurSelCardListContent;
    /// <summary>
    /// While true, a tap on a focused slot makes that slot the ace instead of placing a card.
    /// </summary>
    private bool m_IsChoosingAce;

    void OnDestroy()
    {
        Instance = null;
    }

    private void Start()
    {
        // Instance is set here and cleared in OnDestroy, so it is null until this object has
        // started.
        Instance = this;

        transform.GetComponentInChildren<UIDraggablePanel>().
            onDragFinished = OnDragFinished;

        // Every team page is drawn from saved data without writing the models, so all pages are
        // filled before a team is selected.
        Load();

        TeamIdx = TeamFormationManager.Instance.CurTeamIdx;
        // TeamIdx - 1 turns the 1-based team number into a list index. This call passes false,
        // while the arrow handlers pass true.
        m_Grid.SetFocus(m_TeamObjList[TeamIdx - 1], false);
    }

    public void Load()
    {
        for (int i = 1; i <= 5; i++)
        {
            TeamFormation team = TeamFormationManager.Instance.GetFormation(i);
            LoadTeam(team);
        }
    }

    public void SetShowTeamformation(int nIndex)
    {
        m_Grid.SetFocus(m_TeamObjList[nIndex - 1], false);
        TeamIdx = (sbyte)nIndex;
    }

    private void LoadTeam(TeamFormation formInfo)
    {
        LoadPos(formInfo, eChPosition.FW);
        LoadPos(formInfo, eChPosition.MF);
        LoadPos(formInfo, eChPosition.DF);
        LoadPos(formInfo, eChPosition.GK);

        // The ace is marked only after the four field positions are filled, because setting a
        // slot's CardInfo hides its ace mark and IsAce stays off on an empty slot. isByPlayer
        // false draws the mark without writing the model.
        SetAce(formInfo.AcePosition, formInfo.AceFormationIdx,
            false, GetFormationObj(formInfo.TeamIdx));

        LoadPos(formInfo, eChPosition.PVP);
    }

    private void LoadPos(TeamFormation formInfo, eChPosition pos)
    {
        // FW, MF and DF have three slots (indices 0 to 2), and GK and PVP have one, matching child
        // names such as FW2 or GK0.
        int positionNum = 3;
        if (pos == eChPosition.GK || pos == eChPosition.PVP)
            positionNum = 1;

        for (int i = 0; i < positionNum; i++)
        {
            // With isByPlayer false, only the widget in the given team object is filled; the model
            // is not written and cost is not recomputed.
            SetCardInFormation(formInfo.GetCard(pos, i), pos, i, false,
                GetFormationObj(formInfo.TeamIdx), true);
        }
    }

    private void OnAfterTeamChanged()
    {
        // The open popup's actions work on m_CurFormationObj, which now points at the new team, so
        // the popup is closed first.
        if (m_CardManagePopupUI.IsOpened)
            m_CardManagePopupUI.Close(true, false);

        m_CardListUI.CheckUsingAtFormation(true, true, (int)TeamFormationManager.Instance.CurTeamIdx);
        CurCost = TeamFormationManager.Instance.CurTeamFormation.CalcCurCost();
        // The list is given the remaining budget, the player's cost minus this team's cost; for
        // example 50 - 42 leaves 8.
        m_CardListUI.CheckCost(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost - CurCost);

        // 팀 변경시 팀 수용치 갱신
        RefreshTeamCapacity();
    }

    // 정렬 시
    private void OnListUISorted(CardListUI.eSortCategory category)
    {
        // 리스트 아이템 기준으로 덱에 카드가 존재할 때 정렬 옵션에 따라서 수치 변경
        for (int i = 1; i <= 5; ++i)
        {
            // Every team page is updated, not only the current one. Each occupied slot reprints
            // the stat for the list's SortCategory.
            GameObject formationObj = GetFormationObj(i);
            FormationUIContent[] teamContents = formationObj.GetComponentsInChildren<FormationUIContent>();
            foreach (FormationUIContent content in teamContents)
            {
                if (content.CardInfo != null)
                {
                    content.PrintCategory(m_CardListUI.SortCategory);
                }
            }
        }
    }

    void OnEnable()
    {
        // The list may not have started yet, so its Start is run by hand before its callbacks are
        // set.
        if (!m_CardListUI.IsStarted)
        {
            m_CardListUI.Start();
        }
        m_CardListUI.OnClickContentFunc = OnClickListContent;
        m_CardListUI.OnSortFunc = OnListUISorted;
        // Manager cards are left out here. An active MN filter is switched to All before its
        // button is disabled, so the list does not stay on a filter the player can no longer turn
        // off.
        m_CardListUI.IsExcludeManager = true;

        if (m_CardListUI.GetFilterBtn(CardListUI.eFilterCategory.MN).isChecked)
            m_CardListUI.CheckFilterBtn(CardListUI.eFilterCategory.All);
        m_CardListUI.SetEnableFilterBtn(false, CardListUI.eFilterCategory.MN);

        OnAfterTeamChanged();

        m_CurSelCardListContent = null;

        m_LeftArrow.play();
        m_RightArrow.play();
    }
    void OnDisable()
    {
        FormationFocusOff();
        m_CardManagePopupUI.ResetPos(false);
        if (m_CardManagePopupUI.IsOpened)
            m_CardManagePopupUI.Close(false, true);

        TeamFormationManager.Instance.Save();
        Inventory.Instance.Save();

        m_CardListUI.UncheckAll();
        m_CardListUI.OnSortFunc = null;
        m_CardListUI.IsExcludeManager = false;
        m_CardListUI.SetAllEnableFilterBtn(true);

        m_LeftArrow.stop();
        m_RightArrow.stop();
    }

    private void OnDragFinished()
    {
        // The grid snaps to the nearest team page; the two flags say whether the current team is
        // the first or last page. The snapped object's name is parsed back into the team number,
        // so formation objects must be named 1 to 5.
        GameObject goNearest = m_Grid.Adjust(false, new AdjustCriterionInfo(m_CurFormationObj, 45, TeamIdx <= 1, TeamIdx >= 5), null);
        TeamIdx = sbyte.Parse(goNearest.name);
    }

    private void OnLeftArrowClick()
    {
        if (TeamIdx <= 1)
        {
            return;
        }
        // The list is 0-based, so TeamIdx - 2 is the previous team; from team 3 it focuses element
        // 1, which is team 2.
        m_Grid.SetFocus(m_TeamObjList[TeamIdx - 2], true);
        TeamIdx--;
    }

    private void OnRightArrowClick()
    {
        if (TeamIdx >= 5)
        {
            return;
        }
        // TeamIdx used as a 0-based index is the next team; from team 3 it focuses element 3,
        // which is team 4.
        m_Grid.SetFocus(m_TeamObjList[TeamIdx], true);
        TeamIdx++;
    }

    private void OnClickListContent(CardListUIContent listContent)
    {
        // A deployed card gets an Unselect popup; any other card gets an auto-deploy popup.
        if (listContent.IsDeployed)
        {
            m_CardManagePopupUI.ResetPos(false);
            m_CardManagePopupUI.Open(listContent.CardInfo,
                SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_unselect"), 
                delegate
                {
                    UnselectCard(listContent);
                },
                true);
        }
        else
        {
            m_CurSelCardListContent = listContent;
            // Slots are highlighted for placement only when the card is not already used. A used
            // card still gets the popup, but with !IsUsed passed as false.
            if (!listContent.IsUsed)
            {
                FormationFocusOn(listContent.CardInfo);
            }
            m_CardManagePopupUI.ResetPos(true);
            // FormationFocusOff is passed as the popup's last callback, which clears the
            // highlighting and the selection when the popup invokes it.
            m_CardManagePopupUI.Open(listContent.CardInfo,
                SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_auto_deploy"), 
                delegate
                {
                    AutoDeployCard(listContent);
                },
                !listContent.IsUsed,
                FormationFocusOff);

            // The tutorial advances only when it is waiting at this step.
            if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_FORMAION8))
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
    }

    private void AutoDeployCard(CardListUIContent listContent)
    {
        eChPosition pos;
        int idx;
        // The model looks for the first available slot for the character; NONE or -1 means none
        // was found, and nothing happens.
        TeamFormationManager.Instance.CurTeamFormation.GetFirstAvailablePosIdx(
            listContent.CardInfo.CharInfo, out pos, out idx, false);

        if (pos != eChPosition.NONE && idx != -1)
        {
            // Deploys by simulating a tap on the slot named pos+idx, so the cost, duplicate and
            // ace rules match a manual placement; the tap places a card only if that slot is
            // focused.
            OnClickContent(m_CurFormationObj.transform.FindChild(
                pos.ToString() + idx.ToString()).gameObject);
        }
    }
    private void UnselectCard(CardListUIContent listContent)
    {
        if (m_CurFormationObj != null)
        {
            // Finds the slot in the current team that holds this exact card; the loop stops at the
            // first match, whether or not the card was removed.
            FormationUIContent[] teamContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>();
            foreach (FormationUIContent content in teamContents)
            {
                if (content.CardInfo == listContent.CardInfo)
                {
                    // The ace cannot be removed this way; the player is shown a notice instead.
                    if (content.IsAce)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(
                            null,
                            "ui_info_acewarning_title",
                            "ui_info_acewarning"
                        );
                    }
                    else
                    {
                        listContent.CardInfo.CardListRenderData.IsUsed = false;
                        listContent.CardInfo.CardListRenderData.IsDeployed = false;
                        // isByPlayer true writes the removal to the model and recomputes cost, and
                        // the default bAutoResetAce keeps the ace protection and reassignment
                        // active.
                        SetCardInFormation(null, content.m_Position, content.m_Index, true);
                        break;
                    }

                    break;
                }
            }
        }
    }

    private void UnselectCard(FormationUIContent formContent, bool bAutoResetAce)
    {
        // An empty slot has nothing to remove.
        if (formContent.CardInfo == null)
            return;

        // With bAutoResetAce true (the player pressed Unselect) the ace is protected. With false
        // (a card is being replaced) the ace slot may be emptied.
        if (bAutoResetAce && formContent.IsAce)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(
                null,
                "ui_info_acewarning_title",
                "ui_info_acewarning"
            );

            return;
        }

        var updatingCard = formContent.CardInfo;
        updatingCard.CardListRenderData.IsUsed = false;
        updatingCard.CardListRenderData.IsDeployed = false;

        // When bAutoResetAce is false, SetCardInFormation skips ace reassignment and the list and
        // capacity refresh, leaving them to the placement call that follows.
        SetCardInFormation(null, formContent.m_Position, formContent.m_Index,
            true, null, bAutoResetAce);
    }

    private void OnClickContent(GameObject formContentObj)
    {
        FormationUIContent formContent = formContentObj.GetComponent<FormationUIContent>();
        // A focused slot is a placement or ace target; an unfocused occupied slot opens its card's
        // Unselect popup.
        if (formContent.IsFocused)
        {
            if (m_IsChoosingAce == true)
            {
                SetAce(formContent.m_Position, formContent.m_Index, true);

                CSoundManager.Instance.PlaySound("snd_info_ace");
            }
            else
            {
                // Both checks run while the old occupant is still counted. For example, with
                // player cost 50 and team cost 45, a 6-cost card is rejected even if it would
                // replace a 10-cost card.
                if (CheckCost(m_CurSelCardListContent.CardInfo)
                    && CheckSameNumCard(m_CurSelCardListContent.CardInfo))
                {
                    // The occupant is removed without ace protection. If it was the ace, the new
                    // card becomes the ace in this same slot when it is placed.
                    UnselectCard(formContent, false);

                    m_CurSelCardListContent.CardInfo.CardListRenderData.IsUsed = true;
                    m_CurSelCardListContent.CardInfo.CardListRenderData.IsDeployed = true;
                    SetCardInFormation(m_CurSelCardListContent.CardInfo, formContent.m_Position, formContent.m_Index, true);

                }
                if (m_CardManagePopupUI.IsOpened)
                    m_CardManagePopupUI.Close(false, false);

                if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_FORMAION14))
                    SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }

            // Focus is cleared whether or not the placement passed its checks, which also ends
            // ace-choosing mode.
            FormationFocusOff();
        }
        else
        {
            if (formContent.CardInfo != null)
            {
                m_CardManagePopupUI.ResetPos(false);
                m_CardManagePopupUI.Open(formContent.CardInfo,
                    SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_unselect"),
                    delegate
                    {
                        UnselectCard(formContent, true);
                    },
                    true);
            }
        }
    }

    private bool CheckCost(InvenCard card)
    {
        if (card == null)
            return false;

        // For example, player cost 50, team cost 45 and card cost 5 give 50 >= 50, which passes; a
        // card cost of 6 fails and shows the notice.
        bool result = 
            (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost >=
            CurCost + card.CharInfo.Ch_Cost);
        if (!result)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(
                null,
                "ui_n_error_cost_fail_title",
                "ui_n_error_cost_over"
            );
        }

        return result;
    }

    private bool CheckSameNumCard(InvenCard card)
    {
        if (card == null)
            return false;

        // A team may not hold two cards with the same Ch_Number.
        bool result = !TeamFormationManager.Instance.CurTeamFormation.HasSameNumCard(card.CharInfo.Ch_Number);
        if (!result)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(
                null,
                "ui_n_error_samechara_title",
                "ui_n_error_samechara"
                );
        }
        return result;
    }

    //포메이션 포커싱
    private void FormationFocusOff()
    {
        // Selection and ace mode are cleared even when there is no current team object.
        m_CurSelCardListContent = null;
        m_IsChoosingAce = false;

        if (m_CurFormationObj == null)
            return;

        // The true argument includes inactive slots, so none of them keeps a stale highlight.
        FormationUIContent[] teamContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>(true);
        foreach (FormationUIContent content in teamContents)
        {
            content.IsFocused = false;
        }
    }

    private void FormationFocusOn(InvenCard selectedCard)
    {
        eChPosition position = selectedCard.CharInfo.Ch_Position;

        m_IsChoosingAce = false;

        if (m_CurFormationObj == null)
            return;

        FormationUIContent[] teamContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>();
        foreach (FormationUIContent content in teamContents)
        {
            // Every slot of the current team becomes a target, empty or not, and shows the
            // selected character's position bonus.
            content.IsFocused = true;
            if (content.IsFocused)
            {
                content.CheckPositionBonus(selectedCard.CharInfo);
            }
        }

    }

    //에이스 선택 마크가 붙을 포지션만 포커싱
    private void FormationFocusOnAtOccupy(bool bExcludeGK)
    {
        if (m_CurSelCardListContent != null)
        {
            m_CurSelCardListContent = null;
        }
        FormationUIContent[] teamContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>();
        foreach (FormationUIContent content in teamContents)
        {
            // Only occupied non-PVP slots can be chosen as ace, and GK is also excluded when
            // bExcludeGK is true.
            content.IsFocused = (content.CardInfo != null && content.m_Position != eChPosition.PVP &&
                (!bExcludeGK || content.m_Position != eChPosition.GK));

            // Passing null hides any position bonus badge left over from card placement.
            content.CheckPositionBonus(null);
        }
    }

    private GameObject GetFormationObj(int teamIdx)
    {
        // Formation objects are grid children named by team number; team 2 is the child named 2.
        return m_Grid.transform.FindChild(teamIdx.ToString()).gameObject;
    }

    private void SetCardInFormation(InvenCard card, eChPosition pos, int idx, bool isByPlayer, GameObject formationObj = null, bool bAutoResetAce = true)
    {
        // With no explicit target the current team is edited; loading passes each team's own
        // object.
        if (formationObj == null)
        {
            formationObj = m_CurFormationObj;

            if (formationObj == null)
                return;
        }

        // A position and index with no matching slot child are ignored, and the model is not
        // written for them either.
        if (formationObj.transform.FindChild(pos.ToString() + idx.ToString()) == null)
            return;

        FormationUIContent formContent = formationObj.transform.
            FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();

        // 카드 해제시 해당 카드가 ACE면 해제 안되게하고 메세지 보내준다. 20150317
        if (bAutoResetAce && card == null && isByPlayer && formContent.IsAce)
            return;

        formContent.CardInfo = card;
        formContent.PrintCategory(m_CardListUI.SortCategory);   // 속도 갱신 20150427

        if (isByPlayer == true)
        {
            // The team number comes from the formation object's name, so the edit goes to that
            // team's model.
            TeamFormation formInfo = TeamFormationManager.Instance.
                GetFormation(int.Parse(formationObj.name));

            formInfo.SetCard(card, pos, idx);

            // When the ace is gone, a newly placed card takes it in its own slot (the PVP slot is
            // never an ace); on removal it goes to the first remaining card, or stays unset if the
            // team is empty.
            if (formInfo.Ace == null && bAutoResetAce && pos != eChPosition.PVP)
            {
                //20150424 카드 추가때는 무조건 지운 자리 보내지도록 변경.
                if (card == null)
                {
                    // pos and idx are reused as outputs, so SetAce below gets the first remaining
                    // card's slot instead of the emptied one.
                    formInfo.GetFirstExistedCardPosIdx(out pos, out idx);
                    if (pos == eChPosition.NONE || idx == -1)
                    {
                        return;
                    }
                }
                // isByPlayer true makes SetAce write the new ace to the model and clear the
                // previous ace mark.
                SetAce(pos, idx, true, formationObj);
            }

            // 카드가 덱에 추가 됐을때 해당 카드 선수 이름 보이스 사운드 20151015
            if (card != null)
                CSoundManager.Instance.PlayCharBattleSound(card.ID, false, null);

            CurCost = formInfo.CalcCurCost();

            // 카드 해제에 의해서 오토 에이스가 변경된 경우에는 UI 변경이 필요하지 않습니다 _ 20150701
            if (bAutoResetAce)
            {
                m_CardListUI.CheckCost(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost - CurCost);

                // 팀 수용치 갱신
                RefreshTeamCapacity();
            }
        }
    }

    private void SetAce(eChPosition pos, int idx, bool isByPlayer, GameObject formationObj = null)
    {
        if (formationObj == null)
        {
            formationObj = m_CurFormationObj;

            if (formationObj == null)
                return;
        }

        // NONE or -1 means there is no ace slot, for example in an empty team, so nothing is
        // marked.
        if (pos == eChPosition.NONE || idx == -1)
            return;

        FormationUIContent formContent = formationObj.transform.
            FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();

        if (isByPlayer == true)
        {
            TeamFormation formInfo = TeamFormationManager.Instance.
                GetFormation(int.Parse(formationObj.name));

            InvenCard beforeAce = formInfo.Ace;

            // Choosing the current ace again changes nothing; this also returns when both are
            // null.
            if (beforeAce == formContent.CardInfo)
                return;

            if (beforeAce != null)
            {
                // The previous ace's mark is found through the model's AcePosition and
                // AceFormationIdx.
                formationObj.transform.
                    FindChild(formInfo.AcePosition.ToString()
                    + formInfo.AceFormationIdx.ToString()).
                    GetComponent<FormationUIContent>().IsAce = false;
            }

            formInfo.Ace = formContent.CardInfo;
        }

        // This also runs when loading; IsAce stays false if the slot has no card.
        formContent.IsAce = true;
    }

    // Click Auto Deploy Button
    private void OnClickAutoDeployBtn()
    {
        // Ends ace-choosing mode or closes an open card popup before asking for confirmation.
        if (m_IsChoosingAce)
            FormationFocusOff();
        else
        {
            if (m_CardManagePopupUI.IsOpened)
                m_CardManagePopupUI.Close(true, false);
        }

        MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmAutoDeploy,
            "ui_ch_button_auto_warning_title",
            "ui_ch_button_auto_warning"
        );
    }

    private void ConfirmAutoDeploy()
    {
        // The model rebuilds the current team; LoadTeam redraws it without writing back, and
        // OnAfterTeamChanged refreshes list flags, cost and capacity.
        TeamFormationManager.Instance.CurTeamFormation.AutoDeploy();
        LoadTeam(TeamFormationManager.Instance.CurTeamFormation);

        OnAfterTeamChanged();
    }

    // Click Choose Ace Button
    private void OnClickChooseAceBtn()
    {
        // The button toggles ace-choosing mode on and off.
        if (m_IsChoosingAce)
            FormationFocusOff();
        else
        {
            if (m_CardManagePopupUI.IsOpened)
                m_CardManagePopupUI.Close(true, false);

            m_IsChoosingAce = true;
            // Passing false keeps the GK slot selectable as ace.
            FormationFocusOnAtOccupy(false);
        }
    }

    private void RefreshTeamCapacity()
    {
        m_TeamCapacityLabel.text =
            TeamFormationManager.Instance.CurTeamFormation.CalcTeamCapacity().ToString();
    }

    private void RefreshCost()
    {
        int myCost = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost;

        m_CurCostLabel.text = CurCost.ToString();
        // The max label shows the player's total cost, not the amount left over.
        m_MaxCostLabel.text = myCost.ToString();
    }

    private void OnClickTeamCapacity()
    {
        // Records under this key that the capacity info was opened.
        PlayerPrefs.SetInt("TeamCapacityInfoClicked", 1);
        m_TeamCapacityPopup.Open(TeamFormationManager.Instance.CurTeamFormation);
    }
}
