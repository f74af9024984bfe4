/*
 * Runs a popup for switching sponsor missions: a logo row of three slots, a scrollable sponsor
 * list and an info panel with the chosen sponsor's card, text and missions. Show(true) resets the
 * selection from the first SponsorManager entry and rebuilds every part in a set order.
 * SponsorItemClick changes the selection and redraws the info panel, ChangeSMissionBtnClick sends
 * the old and new ids to the server, and UpdateChangeSponsor repeats the clear-and-rebuild. While
 * shown, FixedUpdate lights the scroll arrows from the scroll bar position and the row count.
 */
using UnityEngine;

public class SponsorChangePopup : SponsorPopup
{
	private const float c_fItemSize = 117f;
	
	public Transform ParentTitle;
	public Transform ParentInfoPanel;
	public Transform ParentLogoList;
	public Transform ParentSponsorList;
	public Transform ParentArrowUp;
	public Transform ParentArrowDown;
	
	public TweenPosition PopupTwPos;
	public TweenPosition TitleTwPos;
	
	/// <summary>
	/// Holds a mission id: InitSponsorChange takes it from the first SponsorManager entry's
	/// SMission and SponsorItemClick from the clicked row; 0 means nothing selected, which
	/// SetInfoPanel skips.
	/// </summary>
	public int SelectSponsorId;
	public SMission SelectSMission;
	/// <summary>
	/// Sponsor id of the highlighted logo slot; ChangeSMissionBtnClick sends it as the old sponsor
	/// id.
	/// </summary>
	public int SelectSponsorLogoId;
	
	private UIScrollBar m_LogoListScrollBar;
	private int m_MaxCountPanel;
	private int m_nItemCount;
	
	void Awake()
	{
		m_trasform = transform;
	}

	// Use this for initialization
	void Start () 
	{
		// 레이도 조절바
		m_LogoListScrollBar = ParentSponsorList.Find("ScrollBar").GetComponent<UIScrollBar>();
		// 아이템 패널의 크기
		UIPanel panelRange = ParentSponsorList.Find("ScrollPanel").GetComponent<UIPanel>();
		// Rows that fit, truncated: a clip height of 400 gives 400 / 117 = 3.4, so 3; the arrows
		// can light only when m_nItemCount is above this.
		m_MaxCountPanel = (int) (panelRange.clipRange.w / c_fItemSize);
		
		UILabel titleLabel = ParentTitle.Find("Label").GetComponent<UILabel>();
		titleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_sponsor_change");
	}
	
	void FixedUpdate () 
	{
		
		// Nothing updates while hidden. Example with 5 rows and 3 that fit: at scrollValue 0 only
		// the down arrow is lit, at 1 only the up arrow, in between both; with 3 or fewer rows
		// both stay off.
		if (IsShow == false)
			return;
		
		// 레이드가 맨 위인 경우 and 리스트갯수가 보여지는 패널 갯수 보다 클 경우에만 화살표를 없앰
		if (m_LogoListScrollBar.scrollValue>0f && m_nItemCount>m_MaxCountPanel)
		{
			ShowEnableArrowUp( true);
		}
		else
		{
			ShowEnableArrowUp( false);
		}
		
		// 레이드가 맨 아래 인경우 and 리스트갯수가 보여지는 패널 갯수 보다 클 경우에만 화살표를 없앰
		if (m_LogoListScrollBar.scrollValue<1f && m_nItemCount>m_MaxCountPanel)
		{
			ShowEnableArrowDown( true);
		}
		else
		{
			ShowEnableArrowDown( false);
		}
	}
  
 	public void Show(bool bShow)
	{
		IsShow = bShow;
		PopupTwPos.enabled = bShow;
		// An earlier close callback is dropped first, so reopening does not fire EndUnshow; the
		// close branch sets it again.
		PopupTwPos.onFinished = null;
		PopupTwPos.Play(bShow);
		PopupTwPos.Reset();
		
		TitleTwPos.enabled = bShow;
		TitleTwPos.Play(bShow);
		TitleTwPos.Reset();
		
		if (bShow == true)		
		{
			// 초기화
     		InitSponsorChange();
            // Order matters here: InitSponsorChange sets SelectSponsorId before the list and
            // panels use it, and the logo list fills SelectSponsorLogoId before
            // UpdateSponsorLogoBtn reads it.
            SetSponsorLogoList();
			UpdateSponsorLogoBtn(SelectSponsorLogoId);
			
			SetSponsorList();
			MenuMain.instance.SponsorMissionObjectUI.SponsorItemClick(SelectSponsorId);
			CreateSMissionList();
			SetInfoPanel();
		}
		else
		{
			// When the slide-out finishes, EndUnshow shows the mission popup again; the lists are
			// cleared at once, before the tween ends.
			PopupTwPos.onFinished = new UITweener.OnFinished(EndUnshow);
			AllClearList();
		}
	}
	
	public void AllClearList()
	{
		// 스폰서 리스트 삭제
		Transform ParentSponsorScrollPanel = ParentSponsorList.Find("ScrollPanel");
		DeleteGridItemList(ParentSponsorScrollPanel.Find("Grid"));
			
		// 미션 리스트 삭제
		Transform ParentInfoPanelScrollPanel = ParentInfoPanel.Find("ScrollPanel");
		DeleteGridItemList(ParentInfoPanelScrollPanel.Find("Grid"));
	}
	
	private void DeleteGridItemList(Transform Parent)
	{
		// Destroy is deferred to the end of the frame, so the children still exist until then.
		foreach (Transform tf in Parent)
		{
			Destroy(tf.gameObject);
		}
	}
	
	private void EndUnshow(UITweener tween)
	{
		MenuMain.instance.SponsorMissionObjectUI.MissionPopupShow(true);
	}
	
	private void AcceptBtnClick()
	{
	}
	
	
	// 초기화
	private void InitSponsorChange()
	{	
		// 스폰서 미션 리스트에서 가지고 온다
		SelectSMission = null;
		// With an empty SponsorManager list both ids stay 0 and SelectSMission stays null.
		SelectSponsorId = 0;
  		SelectSponsorLogoId = 0;
  
   
		if (Singleton<SponsorManager>.Instance.SMissionList.Count>0)
		{
			SelectSMission = SingletonBehaviour<DBManager>.Instance.GetSMission(Singleton<SponsorManager>.Instance.SMissionList[0].sponsor_id);
			SelectSponsorId = SelectSMission.mission_id;
		}
	}
	
	private void SetInfoPanel()
	{
		Transform ParentScrollPanel = ParentInfoPanel.Find("ScrollPanel");
		UISprite Logo= ParentInfoPanel.Find("Logo").GetComponent<UISprite>();
		UITexture CardSp = ParentInfoPanel.Find("PanelCard").Find("SprCard").GetComponent<UITexture>();
		UILabel ContentLabel = ParentScrollPanel.Find("Label").GetComponent<UILabel>();
		
		if (SelectSponsorId!=0)
		{
			Logo.spriteName = string.Format("SMission_{0}",SelectSponsorId);
			UIAtlas.Sprite sprite = Logo.atlas.GetSprite(Logo.spriteName);
			// Scales the logo to the sprite's inner pixel size with a depth of 1; a missing sprite
			// keeps the previous scale.
			if(sprite != null) Logo.transform.localScale = (Vector3.right * sprite.inner.width) + (Vector3.up * sprite.inner.height) + Vector3.forward;
			
			// The card image is loaded from an asset bundle onto the texture, under the name
			// ResourceManager gives for the mission's manager character.
			Character Card = SingletonBehaviour<DBManager>.Instance.GetCharacter(SelectSMission.mission_manager);
			string CardName = Singleton<ResourceManager>.Instance.GetCardImageCSName(Card);
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(CardSp.gameObject, CardName, typeof(UITexture), false);
			
			ContentLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(SelectSMission.mission_sponser_info_Symbol);
			
			CreateSMissionList( );
		}	
	}
			
	private void SetSponsorLogoList( )
	{
		// 카드 없는 스폰서 생성
		GameObject EmptyObj = ParentLogoList.Find(string.Format("Logo{0}",0)).Find("SponsorLogo").gameObject;
		EmptyObj.SetActive(true);
		// Slot Logo0 is set to sponsor 101 on every call, and UpdateSponsorLogoBtn ignores 101 as
		// a selection.
		EmptyObj.GetComponent<SponsorLogo>().SetCMissionSponsor(this, 101, string.Format("ma_na_{0}",101));
		
		int ClearCount = 0;
       
         // Only the first two SponsorManager entries fill slots Logo1 and Logo2; the loop runs
         // over the whole list, but ClearCount stops it from using later entries.
         for (int SponsorCount=0; SponsorCount<Singleton<SponsorManager>.Instance.SMissionList.Count; SponsorCount++)
	    {
            BasicSponsorMission basicsponsormission = Singleton<SponsorManager>.Instance.SMissionList[SponsorCount];

            if (ClearCount<2)
			{
			 	GameObject SponsorObj = ParentLogoList.Find(string.Format("Logo{0}",ClearCount+1)).Find("SponsorLogo").gameObject;
				SponsorObj.GetComponent<SponsorLogo>().SetSMissionSponsor(this, basicsponsormission, ClearCount+1);
				if (ClearCount==0)
					SelectSponsorLogoId = SponsorObj.GetComponent<SponsorLogo>().GetSponsorId();
				ClearCount += 1;
			} 
		}
  
		// Unused slots get a null mission: with one entry, Logo1 gets it and Logo2 gets null; with
		// none, both get null and SelectSponsorLogoId is read from Logo1 after that null setup.
		for (int ClearPoolValue=ClearCount; ClearPoolValue<2; ClearPoolValue++)
		{
			GameObject SponsorObj = ParentLogoList.Find(string.Format("Logo{0}",ClearPoolValue+1)).Find("SponsorLogo").gameObject;
			SponsorObj.GetComponent<SponsorLogo>().SetSMissionSponsor(this, null, ClearPoolValue+1);
			if (ClearPoolValue==0)
				SelectSponsorLogoId = SponsorObj.GetComponent<SponsorLogo>().GetSponsorId();
		}
	}     
	
	public override void UpdateSponsorLogoBtn( int SelectId)
	{
		// 101 is the fixed slot's id, so choosing it changes neither the highlight nor the accept
		// button.
		if (SelectId == 101)
			return;
		
		for (int LogoCount=0; LogoCount<3; LogoCount++)
		{
			GameObject SponsorObj = ParentLogoList.Find(string.Format("Logo{0}",LogoCount)).Find("SponsorLogo").gameObject;
				
			int logoid = SponsorObj.GetComponent<SponsorLogo>().GetSponsorId();
			if (SelectId==logoid)
			{
				SelectSponsorLogoId = logoid;
				SponsorObj.GetComponent<SponsorLogo>().EnableSponsorLogo(true);
			}
			else
			{
				SponsorObj.GetComponent<SponsorLogo>().EnableSponsorLogo(false);
			}
		}
		// 적용 
		GameObject AcceptBtn = m_trasform.Find("Popup").Find("BtnAccept").gameObject;
		// The accept button is relabelled and pointed, by name through UIButtonMessage, at
		// ChangeSMissionBtnClick only when SelectSponsorId has an SMission; otherwise it keeps its
		// previous setup.
		SMission mission = SingletonBehaviour<DBManager>.Instance.GetSMission(SelectSponsorId);
		if (mission!=null )
		{
			AcceptBtn.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_sp_sponsor_change");
			AcceptBtn.GetComponent<UIButtonMessage>().functionName = "ChangeSMissionBtnClick";
		}
	}
	
	// 스폰서 리스트
	private void SetSponsorList()
	{
		Transform ParentScrollPanel = ParentSponsorList.Find("ScrollPanel");
		
		// 스폰서 리스트 삭제
		foreach (Transform tf in ParentScrollPanel.Find("Grid"))
		{
			Destroy(tf.gameObject);
		}
		// Reset here and counted per row built, so the arrows in FixedUpdate follow the current
		// list.
		m_nItemCount = 0;
		
		// 스폰서 목록 생성 
		for (int Count= 0; Count<Singleton<SponsorManager>.Instance.SMissionList.Count; Count++)
		{
			// 스몰 미션
			SMission mission = SingletonBehaviour<DBManager>.Instance.GetSMission(Singleton<SponsorManager>.Instance.SMissionList[Count].sponsor_id);
			
			GameObject SponsorListItem = CreateSponsorItemObject();
			SponsorListItem.transform.parent = ParentScrollPanel.Find("Grid");
			SponsorListItem.transform.localScale = Vector3.one;
			// Rows start at z = -1; their x and y come from the grid, which is flagged to
			// reposition after the loop.
			SponsorListItem.transform.localPosition = Vector3.back;
			SponsorListItem.GetComponent<SponsorListItem>().SetSponsorListItem(mission);
			
			m_nItemCount +=1;
		}
		
		ParentScrollPanel.Find("Grid").GetComponent<UIGrid>().repositionNow = true;
	}
	
	private void CreateSMissionList()
	{
		Transform ParentScrollPanel = ParentInfoPanel.Find("ScrollPanel");
		
		// 이전 리스트 삭제
		for (int child=ParentScrollPanel.Find("Grid").childCount-1; child>=0; child--)
		{
			// Removed from the last child down with DestroyImmediate, so the indices stay valid
			// and the new mission list is built on an empty grid in the same frame.
			DestroyImmediate(ParentScrollPanel.Find("Grid").GetChild(child).gameObject);
		}
		
	   	// 새로운 미션 리스트 생성
		ParentScrollPanel.GetComponent<SMissionItemList>().CreateSmallMissionList(SelectSponsorId);
	}
	
	private GameObject CreateSponsorItemObject()
	{
		return Instantiate(Resources.Load("Prefab/Main/SponsorListItem")) as GameObject;
	}
	
	public void SponsorItemClick(int MissionId)
	{
		Transform ParentScrollPanel = ParentSponsorList.Find("ScrollPanel").Find("Grid");
		
		// Marks the row with the clicked mission id as selected and clears the rest, then switches
		// the info panel and mission list to that mission.
		for (int child=0; child<ParentScrollPanel.GetChildCount(); child++)
		{
			SponsorListItem SponsorMissionitem = ParentScrollPanel.GetChild(child).GetComponent<SponsorListItem>();
			
			if (SponsorMissionitem.m_MissionId==MissionId)
			{
				SponsorMissionitem.SetSelect(true);
			}
			else
			{
				SponsorMissionitem.SetSelect(false);
			}
        }
     
		SelectSponsorId = MissionId;
		SelectSMission =  SingletonBehaviour<DBManager>.Instance.GetSMission(SelectSponsorId);
		
		SetInfoPanel();
		CreateSMissionList();
	}
	
	private void ShowEnableArrowUp(bool bChild)
	{
		ParentArrowUp.Find("TRUE").gameObject.SetActive(bChild);
		ParentArrowUp.Find("FALSE").gameObject.SetActive(!bChild);
	}
	
	private void ShowEnableArrowDown(bool bChild)
	{
		ParentArrowDown.Find("TRUE").gameObject.SetActive(bChild);
		ParentArrowDown.Find("FALSE").gameObject.SetActive(!bChild);
  	}
	
	
	// 패킷
	private void ChangeSMissionBtnClick()
	{
		// 1. 클라언트에서 카드리스트에서 현재 쓰고 있는 스폰 아이디값을 보낸다.
		int iId =  SelectSponsorLogoId;
		// A negative logo id is sent as 0.
		if (iId<0)
			iId = 0;
		
		CS_SponsorChange packet = new CS_SponsorChange();
		packet.old_sponsor_id = iId;
		packet.sponsor_id =  SelectSponsorId;
		NetworkManager.Instance.ReqSendMsg(packet);
	}
	
	/// <summary>
	/// Runs the same clear-and-rebuild as Show(true) without the tweens, so the popup stays open
	/// while it redraws.
	/// </summary>
	public void UpdateChangeSponsor()
	{
		// 1. 리스트 삭제
		AllClearList();
		
		// 2. 다시 세팅한다.
		InitSponsorChange();
	    SetSponsorLogoList();
		UpdateSponsorLogoBtn( SelectSponsorLogoId);
			
		SetSponsorList();
		MenuMain.instance.SponsorMissionObjectUI.SponsorItemClick(SelectSponsorId);
		
		CreateSMissionList( );
		SetInfoPanel();
	}
	
	
	
}
