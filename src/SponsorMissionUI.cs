/*
 * Sponsor mission screen that holds a mission popup and a change popup. It opens and closes them,
 * routes back presses, and forwards refreshes and item clicks to whichever popup is showing. It
 * registers with the app back button manager while enabled, so the hardware back button closes the
 * change popup first and then the whole screen.
 */
using UnityEngine;

public class SponsorMissionUI : MonoBehaviour
{
      
    private Transform m_transform;
    
    public Transform m_ChangePopup;
    public Transform m_MissionPopup;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    private void Awake()
    {
        m_transform = transform;
        // The screen starts hidden until Show(true) is called.
        gameObject.SetActive(false);
    }
    
	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
        m_MissionPopup.gameObject.SetActive(bShow);
        
		if(bShow)
		{
		}
		else
		{
            // Hiding clears both popups' lists, so a later Show starts empty.
            m_MissionPopup.GetComponent<SponsorMissionPopup>().AllClearList();
            m_ChangePopup.GetComponent<SponsorChangePopup>().AllClearList();
		}
	}

    private void BackBtnClick()
    {
        // 스폰서 변경 팝업
        if (m_ChangePopup.GetComponent<SponsorChangePopup>().IsShow)
        {
            ChangePopupShow(false);
        }
        else
        {
            // With no change popup open, the back press closes the whole sponsor screen through
            // the main menu.
            MenuMain.instance.ShowSponsorMissionPopup(false);
        }
    }

    private void ChangeBtnClick()
    {
        // 스폰서 미션 없으면 스폰서 변경 못함.
        if( SponsorManager.Instance.SMissionList.Count == 0)
        {
            // With no sponsor missions there is nothing to change to, so a notice is shown
            // instead.
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_sp_error_sponsor_change_title", "ui_sp_error_sponsor_change", null, null, false);
            return;
        }

        // 스폰서 미션 목록 팝업
        if (m_ChangePopup.GetComponent<SponsorChangePopup>().IsShow)
        {
        }
        else
        {
            // While the change popup is closed, the mission popup is hidden.
            MissionPopupShow(false);
        }
    }

	// 스폰서/연쇄 미션 팝업 (변경 버튼)
    public void MissionPopupShow(bool bShow)
	{
        m_MissionPopup.GetComponent<SponsorMissionPopup>().Show(bShow);
	}


    // 스폰서 미션 변경 팝업
    public void ChangePopupShow(bool bShow)
    {
        m_ChangePopup.GetComponent<SponsorChangePopup>().Show(bShow);
    }


    #region UI Update

    public void UpdateMissionPopup()
    {
        // 스폰서/연쇄 미션 UI
        if (m_MissionPopup.GetComponent<SponsorMissionPopup>().IsShow)
        {
            // Only a visible mission popup is refreshed.
            m_MissionPopup.GetComponent<SponsorMissionPopup>().UpdateMissionPopup();
        }
    }

    // 스폰서 미션 변경
    public void UpdateChangeSponsor()
    {
        m_ChangePopup.GetComponent<SponsorChangePopup>().UpdateChangeSponsor();
    }

    #endregion
    #region Change

    public void SponsorItemClick(int MissionId)
    {
        if (m_ChangePopup.GetComponent<SponsorChangePopup>().IsShow)
        {
            // Item clicks are ignored unless the change popup is open.
            m_ChangePopup.GetComponent<SponsorChangePopup>().SponsorItemClick(MissionId);
        }
    }

    public void SelectSponsorChange()
    {
    }
    
    #endregion


    #region AppBackButton

    public void AppBackButtonClick()
    {
        BackBtnClick();
    }

    #endregion
}
