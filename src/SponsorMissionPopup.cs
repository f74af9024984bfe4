using UnityEngine;

/// <summary>
/// Sponsor screen popup with the running missions: three logo slots (Logo0 is the chain mission,
/// Logo1 and Logo2 the two sponsor missions) and the mission list of the picked logo. The change button
/// closes it (Show(false)), and the sponsor change popup opens when the close tween ends; closing the
/// change popup shows this one again.
/// </summary>
public class SponsorMissionPopup : SponsorPopup
{
	public Transform ParentLogoList;
	public SMissionItemList SMissionList;
	public CMissionItemList CMissionList;
	public TweenPosition PopupTwPos;

	public int SelectSponsorLogoId;

	void Awake()
	{
		m_trasform = transform;
	}

	/// <summary>
	/// SponsorMissionUI shows the popup by activating it, so it fills itself here.
	/// </summary>
	void OnEnable()
	{
		IsShow = true;
		UpdateMissionPopup();
	}

	public void Show(bool bShow)
	{
		IsShow = bShow;
		// The previous close callback is cleared first so reopening during a close does not open
		// the change popup afterwards.
		PopupTwPos.onFinished = null;
		PopupTwPos.Play(bShow);
		PopupTwPos.Reset();

		if (bShow == true)
		{
			UpdateMissionPopup();
		}
		else
		{
			PopupTwPos.onFinished = new UITweener.OnFinished(EndUnshow);
			AllClearList();
		}
	}

	private void EndUnshow(UITweener tween)
	{
		MenuMain.instance.SponsorMissionObjectUI.ChangePopupShow(true);
	}

	public void AllClearList()
	{
		// 스폰서 미션, 연쇄 미션 리스트 삭제
		DeleteGridItemList(SMissionList.transform.Find("Grid"));
		DeleteGridItemList(CMissionList.transform.Find("Grid"));
	}

	private void DeleteGridItemList(Transform Parent)
	{
		// DestroyImmediate, because a new list is built in the same frame.
		for (int i = Parent.childCount - 1; i >= 0; --i)
		{
			DestroyImmediate(Parent.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Refills the logos and the list of the picked logo, e.g. after a reward changed a status.
	/// </summary>
	public void UpdateMissionPopup()
	{
		SetSponsorLogoList();
		UpdateSponsorLogoBtn(SelectSponsorLogoId);
	}

	private void SetSponsorLogoList()
	{
		// 연쇄 미션 (Logo0)
		GameObject ChainObj = ParentLogoList.Find("Logo0").Find("SponsorLogo").gameObject;
		ChainObj.GetComponent<SponsorLogo>().SetCMissionSponsor(this, SponsorManager.c_nBigBallId, string.Format(SponsorManager.c_strSponsorName, SponsorManager.c_nBigBallId));

		// 스폰서 미션 (Logo1, Logo2); a missing mission leaves an empty slot.
		for (int LogoCount = 0; LogoCount < 2; LogoCount++)
		{
			GameObject SponsorObj = ParentLogoList.Find(string.Format("Logo{0}", LogoCount + 1)).Find("SponsorLogo").gameObject;
			SponsorObj.GetComponent<SponsorLogo>().SetSMissionSponsor(this, Singleton<SponsorManager>.Instance.GetSMissionIndex(LogoCount), LogoCount + 1);
		}

		// With nothing picked yet, or when the picked sponsor is gone, the chain missions are shown.
		if (SelectSponsorLogoId != SponsorManager.c_nBigBallId && Singleton<SponsorManager>.Instance.GetSMission(SelectSponsorLogoId) == null)
		{
			SelectSponsorLogoId = SponsorManager.c_nBigBallId;
		}
	}

	public override void UpdateSponsorLogoBtn(int SelectId)
	{
		// An empty slot (id 0 or below) cannot be picked.
		if (SelectId <= 0)
			return;

		SelectSponsorLogoId = SelectId;

		// Lights only the slot whose id matches.
		for (int LogoCount = 0; LogoCount < 3; LogoCount++)
		{
			SponsorLogo Logo = ParentLogoList.Find(string.Format("Logo{0}", LogoCount)).Find("SponsorLogo").GetComponent<SponsorLogo>();
			Logo.EnableSponsorLogo(Logo.GetSponsorId() == SelectId);
		}

		// 선택한 로고의 미션 리스트
		AllClearList();
		if (SelectId == SponsorManager.c_nBigBallId)
		{
			CMissionList.CreateMissionList(SelectId);
		}
		else
		{
			SMissionList.CreateMissionList(SelectId);
		}
	}
}
