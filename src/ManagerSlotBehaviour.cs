/*
 * Binds one manager slot of ManagementManager, chosen by m_Position, to its on-screen card, labels
 * and slide tween. Refresh pulls the slot's card and either shows it or clears the view.
 * UpdateCoolTime compares the slot's cooldown end with the current time, prints the remaining
 * time, and moves the slot up while cooldown remains and down once it has passed. Clicks are
 * forwarded by reflection to a same-named method on m_ParentBehaviour that takes an eChPosition.
 */
using UnityEngine;
using System.Reflection;

#region ManagerSlotBehaviour
/*
 * <Description>
 * 관리자 기능을 가진 카드 슬롯의 기능을 실제 오브젝트와 연결하여 처리해주는 스크립트
 * 
 * <Descript-KO>
 * 관리자 기능을 가진 카드 슬롯의 기능을 실제 오브젝트와 연결하여 처리해주는 스크립트
 */
#endregion

public class ManagerSlotBehaviour : MonoBehaviour
{
	public eChPosition m_Position;
	public MonoBehaviour m_ParentBehaviour;
    public TweenPosition m_SlotTwPos;
	public FullSizeCard m_FullSizeCard;
	public GameObject m_LockSprObj;
	public GameObject m_RightTopIconObj;
	public GameObject m_TimeInfoObj;
	public GameObject m_ActiveCtrls;

	public UIButton m_UseBtn;
	public InstantSpriteAnimationHelper m_UseEff; 

	public UILabel m_PassiveSkillInfoLabel;
	public UIDragPanelContents m_SlotBtn;

    public UILabel m_TitleLabel;

	private bool m_IsUp;
	/// <summary>
	/// Setting IsUp hides the active controls while the slot is up and shows them while it is down.
	/// </summary>
	private bool IsUp
	{
		get {
			return m_IsUp;
		}
		set {
			m_ActiveCtrls.SetActive(!value);
			m_IsUp = value;
		}
	}

	private void OnClickSlot()
	{
		SendClickMsgToParent("OnClickSlot"); 
	}

	private void OnClickUseBtn() 
	{
		SendClickMsgToParent("OnClickUseBtn");   
	}

    private void SendClickMsgToParent(string funcName)
    {
        if (m_ParentBehaviour != null)
		{
			// Looks for an instance method of any visibility with exactly one eChPosition
			// parameter; if the parent has none, the click is dropped.
			MethodInfo func_OnClickSlot = m_ParentBehaviour.GetType().GetMethod(funcName, 
				BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
				null, new System.Type[] { typeof(eChPosition) },
				null);
			if (func_OnClickSlot != null)
				func_OnClickSlot.Invoke(m_ParentBehaviour, new object[]{m_Position});
		}
    }



	public void Refresh()
    {
		ManagerSlotInfo slotInfo = Singleton<ManagementManager>.Instance.GetSlot(m_Position);
		if (slotInfo != null)
			SetCard(slotInfo.SlotCard);
	}

	/// <summary>
	/// Resets the slot to its empty look, snapped down, and titles it by position.
	/// </summary>
	private void Clear()
	{
		m_FullSizeCard.CardInfo = null;
		m_FullSizeCard.gameObject.SetActive(false);
		
		m_LockSprObj.SetActive(false);
		m_RightTopIconObj.SetActive(false);
		m_TimeInfoObj.SetActive(false);
		SetSlotPos(false);
		m_PassiveSkillInfoLabel.text = string.Empty;

        // Positions other than CT and SP keep the tr title.
        string title = "ui_ch_pos_tr";
        if (m_Position == eChPosition.CT)
        {
            title = "ui_ch_pos_ct";
        }
        else if (m_Position == eChPosition.SP)
        {
            title = "ui_ch_pos_sp";
        }
        else if (m_Position == eChPosition.TR)
        {
            title = "ui_ch_pos_tr";
        }

        if (m_TitleLabel != null)
        {
            m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(title);
        }
	}

	private void SetCard(InvenCard card)
	{
		// With no card, the view is cleared; otherwise the card and its passive skill name are
		// shown, and the slot is snapped, not tweened, to match its cooldown.
		if (card == null) 
		{
			Clear(); 
			return;
		}

		m_FullSizeCard.gameObject.SetActive(true);
		m_FullSizeCard.CardInfo = card;
		
		m_LockSprObj.SetActive(false);
		m_RightTopIconObj.SetActive(true);
		m_TimeInfoObj.SetActive(true);

		Skill PassiveSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(card.CharInfo.Skill_Talant_ID1);
		m_PassiveSkillInfoLabel.text = PassiveSkill == null ? string.Empty : SingletonBehaviour<DBManager>.Instance.GetText(PassiveSkill.Sk_na_id_Symbol);

		UpdateCoolTime(true);
	}

    private void SetSlotPos(bool bUp)
    {
		// Jumps straight to the tween's to point when up and its from point when down, without
		// playing the tween.
		m_SlotTwPos.position = bUp ? m_SlotTwPos.to : m_SlotTwPos.from;
        IsUp = bUp;
    }

    private void PlaySlotPosTween(bool bUp)
    {
        // Acts only on a change of state, so the effect, popup and sound fire once per transition
        // rather than on every UpdateCoolTime call.
        if (bUp == IsUp) return;

        m_SlotTwPos.Play(bUp);
        m_SlotTwPos.Reset();

		ManagerSlotInfo slotInfo = Singleton<ManagementManager>.Instance.GetSlot(m_Position);
        if (bUp)
        {
            // Going up plays the use effect and opens the skill popup for the slot's card.
            m_UseEff.Play();

			if (slotInfo != null && slotInfo.SlotCard != null) 
				MenuMain.instance.OpenManagerUseSkillPopup(slotInfo.SlotCard.ID, slotInfo.SlotCard.Lv, 
					slotInfo.SlotCard.CharInfo.Skill_Main_ID, slotInfo.SlotCard.MainSkLv);
        }
        else
        {
			// Going down plays the card's ready sound.
			CSoundManager.Instance.PlayCharReadySound(slotInfo.SlotCard.ID, false);
        }

        IsUp = bUp;
    }

	/// <summary>
	/// When bInit is true, the slot snaps into place; otherwise it animates, with its effects, only
	/// if the up state changes.
	/// </summary>
	public void UpdateCoolTime(bool bInit = false)
	{
		ManagerSlotInfo slotInfo = Singleton<ManagementManager>.Instance.GetSlot(m_Position);
		if (slotInfo != null && slotInfo.SlotCard != null)
		{
			// A cooldown ending 75 seconds from now gives a positive span, so the slot is up; once
			// that time has passed, the span is negative and the slot goes down.
			var diffTime = slotInfo.ChargeCompleteTime - System.DateTime.Now;						
			UILabel timeLabel = m_TimeInfoObj.GetComponentInChildren<UILabel>();
			if (timeLabel != null) timeLabel.text = UIUtil.ConvertToCoolTimeStr(ref diffTime);
			if (bInit)
			{
				SetSlotPos(diffTime.TotalSeconds > 0);
            }
			else
            {
                PlaySlotPosTween(diffTime.TotalSeconds > 0);
            }
		}
	}

	public void Close()
	{
		// Closing only disables the card's image texture.
		if (m_FullSizeCard != null)
		{
			m_FullSizeCard.m_ImgTexture.enabled = false;
		}
	}
}
