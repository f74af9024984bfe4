/*
 * Drives the battle screen's back-bar UI: both sides' spirits gauges, the kick-off banner, the
 * command backgrounds that show card art, the goalkeeper status markers and the ace-skill info
 * bars. Awake registers the static instance and reads resting Y offsets from the user command
 * panel, and later tweens reuse those offsets for both sides with the sign flipped. Each side's
 * child is found by name under a shared parent, chosen by whether the User is a Player.
 * FixedUpdate refreshes both gauges on every physics step. Other managers call the remaining
 * methods, and tween-finished callbacks hide card textures or destroy skill bars.
 */
using UnityEngine;

public class BackBarPanelManager : MonoBehaviour 
{
	Transform m_transform;

	/// <summary>
	/// Each format string puts a fixed NGUI color tag in front of the text, and {0} takes the
	/// localized string returned by DBManager.GetText.
	/// </summary>
	private const string c_strSkillInfoTitle = "[FF351A]{0}";						
	private const string c_strSkillInfoDesc = "[FFF098]{0}";						
	
	public Transform m_BackPanel;						// Back Panel
	public Transform m_BackKickOff;					
	public Transform m_ParentStatusGK;				
	public Transform m_ParentUserSpirits;			
	/// <summary>
	/// There are three effect icons per side, and SetEnableSpiritsEff lights one for every 100
	/// BattleSpirits. The array length has to stay matched to the 300 divisor in UpdateSpirits.
	/// </summary>
	public Transform[] m_ParentUserSpiritsEffs = new Transform[3];			
	public Transform m_ParentRivalSpirits;						
	public Transform[] m_ParentRivalSpiritsEffs = new Transform[3];

	/// <summary>
	/// This is the local Y of the "BG" child inside the user command panel.
	/// MoveBGBySpecialAttackDefense sends the user panel to its negation and the rival panel to its
	/// positive value.
	/// </summary>
	private float m_fCommandBGCenterPosY = 0f;
	/// <summary>
	/// This is the resting local Y of the user command panel. InitPosCommandBG puts the user panel
	/// at +value and the rival at -value, so the rival layout is a mirror of the user's.
	/// </summary>
	private float m_fCommandBGOriginPosY = 0f;
	/// <summary>
	/// Index 0 holds the user side's ImgTexture local position and index 1 the rival's, both
	/// captured in Initialize.
	/// </summary>
	private Vector3[] ar_CommandTexturePos = new Vector3[2];
	
	
	/// <summary>
	/// The instance is set in Awake and cleared in OnDestroy, so Instance is null before this
	/// component wakes and after it is destroyed.
	/// </summary>
	private static BackBarPanelManager s_Instance = null;
	public static BackBarPanelManager Instance
	{
		get
		{
			return s_Instance;
		}
	}
	
	
	void Awake()
	{
		s_Instance = this;
	    m_transform = transform;
		
		// Both offsets come only from the user side. GetCommandBGParent type-tests the player, so
		// a UserPlayer that is not yet set would resolve to the rival panel.
		m_fCommandBGCenterPosY = GetCommandBGParent(BattleInfo.Instance.UserPlayer).Find("BG").localPosition.y;
		m_fCommandBGOriginPosY = GetCommandBGParent(BattleInfo.Instance.UserPlayer).localPosition.y;
		
		// Hides both sides' goalkeeper markers at startup. SetEnableStatusGK reads
		// CardPanelManager.Instance, so that manager must already exist when this Awake runs.
		SetEnableStatusGK(false, BattleInfo.Instance.UserPlayer);
		SetEnableStatusGK(false, BattleInfo.Instance.RivalPlayer);
		
		// During the tutorial the Auto, Menu and Guide buttons are all hidden. Outside it, Guide
		// stays visible only when IsDontShowGuidePopup returns NONE.
		bool isTuto = TutorialManager.CreateInstance;
		m_transform.Find("Auto").gameObject.SetActive(!isTuto);
		m_transform.Find("Menu").gameObject.SetActive(!isTuto);
		m_transform.Find("Guide").gameObject.SetActive(!isTuto);

		if (isTuto == false)
		{
			if (PopupPanelManager.Instance.IsDontShowGuidePopup() == ePopGuideType.NONE)
			{
				m_transform.Find("Guide").gameObject.SetActive(true);
			}
			else
			{
				m_transform.Find("Guide").gameObject.SetActive(false);
			}
		}
	}
	
	void OnDestroy()
	{
		s_Instance = null;
	}
	
	
	void FixedUpdate()
	{
		User usr = BattleInfo.Instance.UserPlayer;
		User rvl = BattleInfo.Instance.RivalPlayer;

		UpdateSpirits(m_ParentUserSpirits, usr);
		UpdateSpirits(m_ParentRivalSpirits, rvl);
		SetEnableSpiritsEff(m_ParentUserSpiritsEffs, usr);
		SetEnableSpiritsEff(m_ParentRivalSpiritsEffs, rvl);
	}
	
	
	public void Initialize()
	{
		// Stores each side's texture position, then hides the textures so the command panels start
		// empty until EnableCommandBG loads card art.
		Transform cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.UserPlayer);
		ar_CommandTexturePos[0] = cmdpanelparent.Find("ImgTexture").transform.localPosition;
		cmdpanelparent.Find("ImgTexture").gameObject.SetActive(false);
	
		cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.RivalPlayer);
		ar_CommandTexturePos[1] = cmdpanelparent.Find("ImgTexture").transform.localPosition;
		cmdpanelparent.Find("ImgTexture").gameObject.SetActive(false);
	}
	
	
	
	// KickOff BG
	public void HideKickOffBG()
	{
		m_BackKickOff.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the banner and plays the scale and alpha tweens forward when bEnable is true or
	/// backward when it is false. Reset after Play restarts each tween from the start of the chosen
	/// direction. EndKickOff is attached only to the scale tween, so it fires when the scale
	/// finishes.
	/// </summary>
	public void EnableKickOff(bool bEnable, UITweener.OnFinished EndKickOff)
	{
		m_BackKickOff.gameObject.SetActive(true);
		
		TweenScale twkick = m_BackKickOff.GetComponent<TweenScale>();
		twkick.Play(bEnable);
		twkick.Reset();
		twkick.onFinished = EndKickOff;
		
		TweenAlpha twalpha = m_BackKickOff.GetComponent<TweenAlpha>();
		twalpha.Play(bEnable);
		twalpha.Reset();
	}
	
	
	Transform GetCommandBGParent(User player)
	{
		// Any User that is a Player is the user side, and every other value, null included, maps
		// to the rival side. The other side lookups below use the same rule.
		if(player is Player)
		{ return m_BackPanel.Find("UserPlayer").Find ("CommandBGPanel"); }
		
		return m_BackPanel.Find("RivalPlayer").Find ("CommandBGPanel");
	}

	public Transform GetPlayerBackPanel(User player)
	{
		if(player is Player)
		{ return m_BackPanel.Find("UserPlayer"); }
		
		return m_BackPanel.Find("RivalPlayer");
	}

	Transform GetPlayerStatusGK(User player)
	{
		if(player is Player)
		{ return m_ParentStatusGK.Find("UserPlayer"); }
		
		return m_ParentStatusGK.Find("RivalPlayer");
	}
	
	
	// Spirits Bar
	void UpdateSpirits(Transform ParentSlider, User player)
	{
		UISlider slider = ParentSlider.GetComponent<UISlider>();
		// The gauge is full at 300 spirits; for example, 150 gives a slider value of 0.5.
		slider.sliderValue = (float)player.BattleSpirits / 300f;
	}
	
	void SetEnableSpiritsEff(Transform[] ParentEffs, User player)
	{
		// The first icon's current frame is copied into every icon that is switched on, so all lit
		// icons animate in step.
		int nIndex = ParentEffs[0].GetComponent<UISpriteAnimation>().GetCurIndex();
		// This is integer division: 250 spirits gives 2, which lights icons 0 and 1 and hides icon
		// 2.
		int nEffidx = player.BattleSpirits / 100;
		for(int i = 0; i < ParentEffs.Length; ++i)
		{
			if(i < nEffidx)
			{
				GameObject goObj = ParentEffs[i].gameObject;
				goObj.SetActive(true);
				UISpriteAnimation anim = goObj.GetComponent<UISpriteAnimation>();
				anim.SetIndex(nIndex);
			}
			else
				ParentEffs[i].gameObject.SetActive(false);		
		}
	}
	
	// Command BG	
	public void EnableCommandBG(User player, bool bEnable, int CardId,  UITweener.OnFinished EndMoveCommandBG = null)
	{
		Transform cmdpanelparent = GetCommandBGParent(player);
		cmdpanelparent.GetComponent<TweenPosition>().Play(bEnable);
		cmdpanelparent.GetComponent<TweenPosition>().Reset();
		// The callback is replaced on every call, and passing the default null clears whatever an
		// earlier call attached.
		cmdpanelparent.GetComponent<TweenPosition>().onFinished = EndMoveCommandBG;
		
		// Card art is loaded only when enabling. When disabling, the texture stays active until
		// EndDisableAll or HideCommandCardTexture hides it.
		if(bEnable)
		{
			cmdpanelparent.Find("ImgTexture").gameObject.SetActive(bEnable);

			// CardId resolves through DBManager to a Character. Its CO image name then drives an
			// asset-bundle load into the ImgTexture object as a UITexture.
			Character card = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardId);
			string resName = Singleton<ResourceManager>.Instance.GetCardImageCOName(card);
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(cmdpanelparent.Find("ImgTexture").gameObject, resName, typeof(UITexture), false);
		}
	}
	
	public void DisableAllCommandBG()
	{
		Transform cmdpanel = GetCommandBGParent(BattleInfo.Instance.UserPlayer);
		// A panel is played back only if its tween sits fully at the forward end (factor 1). A
		// panel that is mid-tween or already retracted is left alone. Only the user panel gets
		// EndDisableAll, so both textures are hidden only when the user panel finishes retracting.
		if(cmdpanel.GetComponent<TweenPosition>().tweenFactor >= 1f)
		{
			cmdpanel.GetComponent<TweenPosition>().Play(false);
			cmdpanel.GetComponent<TweenPosition>().Reset();
			cmdpanel.GetComponent<TweenPosition>().onFinished = EndDisableAll;
		}
		
		cmdpanel = GetCommandBGParent(BattleInfo.Instance.RivalPlayer);
		if(cmdpanel.GetComponent<TweenPosition>().tweenFactor >= 1f)
		{
			cmdpanel.GetComponent<TweenPosition>().Play(false);
			cmdpanel.GetComponent<TweenPosition>().Reset();
			// Clears any callback that an earlier EnableCommandBG left on the rival panel.
			cmdpanel.GetComponent<TweenPosition>().onFinished = null;
		}
	}
	
	void EndDisableAll(UITweener tween)
	{
		Transform cmdpanelparent = null;
		cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.UserPlayer);
		cmdpanelparent.Find("ImgTexture").gameObject.SetActive(false);
		
		cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.RivalPlayer);
		cmdpanelparent.Find("ImgTexture").gameObject.SetActive(false);
	}
	
	// 공격 O 수비 X 스페셜 협력기, 단순 피해의 경우
	public void MoveBGBySpecialAttackDefense(UITweener.OnFinished EndMoveBGSpeical)
	{
		// Reuses the command panels' position tweens with new endpoints. Both start at (0,0,1);
		// the user panel goes to Y = -centerY and the rival to +centerY, with z held at 1. For
		// example, a center of 120 sends the user panel to (0,-120,1) and the rival to (0,120,1).
		// The endpoints stay overwritten until InitPosCommandBG rewrites them.
		Transform cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.UserPlayer);
		TweenPosition twposuser = cmdpanelparent.GetComponent<TweenPosition>();
		twposuser.Reset();
		twposuser.from = Vector3.forward + Vector3.zero;
		twposuser.to = Vector3.forward + ( Vector3.up * -m_fCommandBGCenterPosY );
		// Enabling the tween without calling Play keeps its current direction. Only the user
		// panel's finish triggers the caller's callback.
		twposuser.enabled = true;
		twposuser.onFinished = EndMoveBGSpeical;
		
		cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.RivalPlayer);
		TweenPosition twposrival = cmdpanelparent.GetComponent<TweenPosition>();
		twposrival.Reset();
		twposrival.from = Vector3.forward + Vector3.zero;
		twposrival.to = Vector3.forward + ( Vector3.up * m_fCommandBGCenterPosY);
		twposrival.enabled = true;
		twposrival.onFinished = null;
	}
	
	public void HideCommandCardTexture()
	{
		Transform cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.UserPlayer);
		cmdpanelparent.Find("ImgTexture").gameObject.SetActive(false);
		
		cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.RivalPlayer);
		cmdpanelparent.Find("ImgTexture").gameObject.SetActive(false);
	}
	
	
	public void InitPosCommandBG()
	{
		Transform cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.UserPlayer);
		// Snaps each panel back to its resting offset and rewrites its tween, so a forward Play
		// slides it from there to (0,0,1). For example, an origin Y of 300 places the user panel
		// at (0,300,1) and the rival at (0,-300,1).
		cmdpanelparent.transform.localPosition = Vector3.up * m_fCommandBGOriginPosY + Vector3.forward;
		TweenPosition twposuser = cmdpanelparent.GetComponent<TweenPosition>();
		twposuser.from = cmdpanelparent.transform.localPosition;
		twposuser.to = Vector3.forward;
	
		cmdpanelparent = GetCommandBGParent(BattleInfo.Instance.RivalPlayer);
		cmdpanelparent.transform.localPosition =  Vector3.up * -m_fCommandBGOriginPosY + Vector3.forward;
		twposuser = cmdpanelparent.GetComponent<TweenPosition>();
		twposuser.from = cmdpanelparent.transform.localPosition;
		twposuser.to = Vector3.forward;
	}
	
	
	// StatusGK
	public void SetEnableStatusGK(bool Enable, User player)
	{
		Transform parent = GetPlayerBackPanel(player);
		// Each side has two markers: StatusGK inside the side's back panel, and that side's child
		// under m_ParentStatusGK. Both alpha tweens copy the tweenFactor of CardPanelManager's
		// messenger alpha, so they pulse in phase with it.
		GameObject StatusGK = parent.Find("StatusGK").gameObject;
		StatusGK.gameObject.SetActive(Enable);
		StatusGK.GetComponent<TweenAlpha>().Play(true);
		StatusGK.GetComponent<TweenAlpha>().Reset();
		StatusGK.GetComponent<TweenAlpha>().enabled = true;
		StatusGK.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;

		parent = GetPlayerStatusGK(player);
		GameObject objRight = parent.gameObject;
		objRight.gameObject.SetActive(Enable);
		objRight.GetComponent<TweenAlpha>().Play(true);
		objRight.GetComponent<TweenAlpha>().Reset();
		objRight.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;
	}
	
	// SkillInfo
	Transform GetSkillInfoParent(User player)
	{
		if(player is Player)
		{ return m_transform.Find("PlayerSkillInfo"); }
		
		return m_transform.Find("RivalSkillInfo");
	}
	
	/// <summary>
	/// Fills up to two entries: LeftInfo for the ace card's skill and RightInfo for a friend's ace
	/// skill, which is skipped when the friend is an ADVENTURER. basechild ends up pointing at the
	/// last entry shown. With no entries the whole bar is destroyed, so UnShowAceSkillInfo finds
	/// nothing for that side.
	/// </summary>
	public void ShowAceSkillInfoBar(User player, Card AceCard, FriendInfo _FriendInfo, System.Nullable<eHELPCARD> eHelp)
	{
		Transform parent = GetSkillInfoParent(player);
		string tag = string.Empty;
		int count = 0;
		Transform basechild = null;
		if (AceCard != null && AceCard.data.AceSkill != null)
		{
			basechild = parent.Find("LeftInfo");
			basechild.gameObject.SetActive(true);
			Transform sprtextparent = parent.Find("SprText").Find("LeftSprText");
			sprtextparent.gameObject.SetActive(true);
			
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(basechild.Find("SprCard").GetComponent<UISprite>(), AceCard.data.CharInfo, true);
			
			Transform labeltext = basechild.Find("LabelInfo");
			labeltext.Find("LabelInfoTitle").GetComponent<UILabel>().text = string.Format(c_strSkillInfoTitle, SingletonBehaviour<DBManager>.Instance.GetText(AceCard.data.AceSkill.Sk_na_id_Symbol));
			labeltext.Find("LabelInfoDesc").GetComponent<UILabel>().text = string.Format(c_strSkillInfoDesc, SingletonBehaviour<DBManager>.Instance.GetText(AceCard.data.AceSkill.GetDescStr(1, 1)));
	
			++count;
		}else
			parent.Find("LeftInfo").gameObject.SetActive(false);
		
		if (_FriendInfo != null && _FriendInfo.CardInfo.AceSkill != null && _FriendInfo.State != FriendInfo.FriendState.ADVENTURER)
		{
			basechild = parent.Find("RightInfo");
			basechild.gameObject.SetActive(true);
			Transform sprtextparent = parent.Find("SprText").Find("RightSprText");
			sprtextparent.gameObject.SetActive(true);
			
			// The right sprite shows the help-card type named for eHelp, which is passed through
			// even when it is null.
			sprtextparent.GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetHelpCardTypeSprName(eHelp);
			
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(basechild.Find("SprCard").GetComponent<UISprite>(), _FriendInfo.CardInfo.CharInfo, true);
			
			Transform labeltext = basechild.Find("LabelInfo");
			labeltext.Find("LabelInfoTitle").GetComponent<UILabel>().text = string.Format(c_strSkillInfoTitle, SingletonBehaviour<DBManager>.Instance.GetText(_FriendInfo.CardInfo.AceSkill.Sk_na_id_Symbol));
			labeltext.Find("LabelInfoDesc").GetComponent<UILabel>().text = string.Format(c_strSkillInfoDesc, SingletonBehaviour<DBManager>.Instance.GetText(_FriendInfo.CardInfo.AceSkill.GetDescStr(1, 1)));

			++count;
		}else
			parent.Find("RightInfo").gameObject.SetActive(false);
		
		if(count == 0)
		{
			Destroy(parent.gameObject);
		}
		else
		{
			// With a single entry, that entry's label block is set to (0,0,-4), which also resets
			// its x and y. With two entries, the label positions are left as they are.
			if(count == 1)
			{
				basechild.Find("LabelInfo").localPosition = Vector3.back * 4f;
			}
			parent.gameObject.SetActive(true);
			parent.GetComponent<TweenPosition>().Play(true);
			parent.GetComponent<TweenPosition>().Reset();
		}
	}
	
	/// <summary>
	/// Takes a skill id instead of cards and shows only LeftInfo, using the side's ace card
	/// thumbnail. GetAceCard must therefore return a card whenever the skill exists. An unknown id
	/// destroys the bar.
	/// </summary>
	public void ShowAceSkillInfoBar(User player, int nAceSkillId)
	{
		Transform parent = GetSkillInfoParent(player);
		Transform basechild = null;
		Skill aceSkillSkillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(nAceSkillId);
		if (aceSkillSkillInfo != null)
		{
			parent.Find("RightInfo").gameObject.SetActive(false);
			basechild = parent.Find("LeftInfo");
			basechild.gameObject.SetActive(true);
			Transform sprtextparent = parent.Find("SprText").Find("LeftSprText");
			sprtextparent.gameObject.SetActive(true);
			
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(basechild.Find("SprCard").GetComponent<UISprite>(), player.GetAceCard().data.CharInfo, true);
			
			Transform labeltext = basechild.Find("LabelInfo");
			labeltext.Find("LabelInfoTitle").GetComponent<UILabel>().text = string.Format(c_strSkillInfoTitle, SingletonBehaviour<DBManager>.Instance.GetText(aceSkillSkillInfo.Sk_na_id_Symbol));
			labeltext.Find("LabelInfoDesc").GetComponent<UILabel>().text = string.Format(c_strSkillInfoDesc, SingletonBehaviour<DBManager>.Instance.GetText(aceSkillSkillInfo.GetDescStr(1, 1)));
			
			labeltext.localPosition = Vector3.back * 4f;
			
			parent.gameObject.SetActive(true);
			parent.GetComponent<TweenPosition>().Play(true);
			parent.GetComponent<TweenPosition>().Reset();
		}
		else
			Destroy(parent.gameObject);
	}
	
	
	public void UnShowAceSkillInfo()
	{
		Transform parent = GetSkillInfoParent(BattleInfo.Instance.UserPlayer);
		if(parent != null)
		{
			// Plays the bar backward without Reset, so it retracts from wherever it currently is.
			// The finish callback then destroys the bar.
			parent.GetComponent<TweenPosition>().Play(false);
			parent.GetComponent<TweenPosition>().onFinished = EndUnShowSkillInfo;
		}
		
		parent = GetSkillInfoParent(BattleInfo.Instance.RivalPlayer);
		if(parent != null)
		{
			parent.GetComponent<TweenPosition>().Play(false);
			parent.GetComponent<TweenPosition>().onFinished = EndUnShowSkillInfo;
		}
	}
	
	void EndUnShowSkillInfo(UITweener tween)
	{
		// The callback is attached to the bar's own TweenPosition, so tween.gameObject is the
		// skill info bar itself.
		Destroy(tween.gameObject);
	}
	
	// Auto
	public void HideAuto()
	{
		m_transform.Find("Auto").gameObject.SetActive(false);
	}
	
	// menu
	public void HideMenu()
	{
		m_transform.Find("Menu").gameObject.SetActive(false);
	}
	
	public void HideGuide()
	{
		m_transform.Find("Guide").gameObject.SetActive(false);
	}
	
	
}
