/*
 * Builds and toggles the battle scene's popups, each loaded from a Resources prefab only when its
 * property is first read. Each instance is parented under this object with its own local offset,
 * and is cached so later reads return the same object. The Show methods activate this object
 * first, then the popup, so the popup's parent is never left inactive. A static Instance is set in
 * Awake and cleared in OnDestroy. The back button handler closes popups in a fixed priority order.
 * The PlayerPrefs helpers report whether the lose and guide popups were already seen.
 */
using UnityEngine;

/// <summary>
/// PopupPanelManager.IsDontShowGuidePopup()의 값: NONE(0)이면 가이드 팝업을 아직 안 봄.
/// </summary>
public static class ePopGuideType
{
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a new player reads as NONE.
	/// </summary>
	public const int NONE = 0;
}

public class PopupPanelManager : MonoBehaviour {
	
	Transform m_transform;
	Transform m_TransformClear;
	Transform m_TransformResult;
	/// <summary>
	/// Set to true when the card info popup is first created; nothing here sets it back to false.
	/// </summary>
	public bool CreatedObjectBattleCardInfo;
	Transform m_TransformBattleCardInfo;
	Transform m_TransformRankupReward;
	/// <summary>
	/// Set to true when the menu popup is first created; nothing here sets it back to false.
	/// </summary>
	public bool CreatedObjectMenu;
	Transform m_TransformMenu;
	Transform m_TransformSkillInfoUse;

	
	CardInfoPopup		m_CardInfoPopup;
	BattleLosePopup		m_BattleLosePopup;
	
	/// <summary>
	/// PlayerPrefs key read by IsDontShowLosePopup.
	/// </summary>
	public const string	c_SaveLosePopup		= "StrengthMethod";
	/// <summary>
	/// PlayerPrefs key read by IsDontShowGuidePopup.
	/// </summary>
	public const string	c_SaveGuidePopup	= "BattleGuide";

	public	MsgBoxYN_ReqFriendBehaviour	MsgBoxAlreadyFriend;
	public	MsgBoxYN_ReqFriendBehaviour	MsgBoxReqFriend;
	public	MsgBoxYNBehaviour		MsgBoxNotice;




	BattleGuidePopup m_BattleGuidePopup;

	private static PopupPanelManager s_Instance = null;
	
	/// <summary>
	/// Each lazy property below follows the same steps: instantiate the prefab, parent it under
	/// this object, reset its local position and scale, then cache it in its field.
	/// </summary>
	public Transform TransformClear
	{
		get
		{
			if(m_TransformClear == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/BattleClearPopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "BattleClearPopup";
				m_TransformClear = temp.transform;
			}
			
			return m_TransformClear;
		}
	}
	
	/// <summary>
	/// The setter lets the cached reference be cleared, so the next read builds a new instance.
	/// </summary>
	public Transform TransformResult
	{
		get
		{
			if(m_TransformResult == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/BattleResultPopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "BattleResultPopup";
				m_TransformResult = temp.transform;				
			}
			
			return m_TransformResult;
		}
		
		set
		{
			m_TransformResult = value;
		}
	}
	
	public Transform TransformBattleCardInfo
	{
		get
		{
			if(m_TransformBattleCardInfo == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/BattleCardInfoPopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "BattleCardInfoPopup";
				m_TransformBattleCardInfo = temp.transform;
				CreatedObjectBattleCardInfo = true;
			}
			
			return m_TransformBattleCardInfo;
		}
	}
	
	/// <summary>
	/// Sits 60 units below centre and 10 back. RankUpRewardPopup.OkBtnClick destroys this object
	/// and sets the property to null, so the next read reloads the prefab.
	/// </summary>
	public Transform TransformRankupReward
	{
		get
		{
			if(m_TransformRankupReward == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/RankUpRewardPopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.down * 60 + Vector3.back * 10;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "RankUpRewardPopup";
				m_TransformRankupReward = temp.transform;				
			}
			
			return m_TransformRankupReward;
		}
		
		set
		{
			m_TransformRankupReward = value;
		}
	}
	
	/// <summary>
	/// Sits 20 back, in front of the clear, result and guide popups, which sit at 0 or 10.
	/// </summary>
	public Transform TransformMenu
	{
		get
		{
			if(m_TransformMenu == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/BattleMenuPopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.back * 20;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "BattleMenuPopup";
				m_TransformMenu = temp.transform;
				CreatedObjectMenu = true;
			}
			
			return m_TransformMenu;
		}
		
		set
		{
			m_TransformMenu = value;
		}
	}
	
	/// <summary>
	/// Sits 40 back. Only CardInfoPopupObject, at 50, is placed further back.
	/// </summary>
	public Transform TransformSkillInfoUse
	{
		get
		{
			if(m_TransformSkillInfoUse == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/SkillInfoPopupUse")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.back * 40;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "CardInfoPopup";
				m_TransformSkillInfoUse = temp.transform;
			}
			
			return m_TransformSkillInfoUse;
		}
	}
	
	public CardInfoPopup CardInfoPopupObject
	{
		get
		{
			if(m_CardInfoPopup == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/CardInfoPopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.back * 50;
				temp.transform.localScale = Vector3.one;
				
				temp.name = "CardInfoPopup";
				m_CardInfoPopup = temp.GetComponent<CardInfoPopup>();
			}
			
			return m_CardInfoPopup;
		}
	}
	
	public BattleLosePopup BattleLosePopup
	{
		get
		{
			if(m_BattleLosePopup == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/BattleLosePopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localPosition = Vector3.back * 15;// 스테이지배너보다는 앞에 있어야 한다.
				temp.transform.localScale = Vector3.one;
				
				temp.name = "BattleLosePopup";
				m_BattleLosePopup = temp.GetComponent<BattleLosePopup>();
			}
			
			return m_BattleLosePopup;
		}
	}
	
	public BattleGuidePopup BattleGuidePopup
	{
		get
		{
			if(m_BattleGuidePopup == null) {
				GameObject temp = Instantiate(Resources.Load("Prefab/Battle_New/BattleGuidePopup")) as GameObject;
				temp.transform.parent = m_transform;
				temp.transform.localScale = Vector3.one;
				temp.transform.localPosition = Vector3.zero + Vector3.back * 10;// 스테이지배너보다는 앞에 있어야 한다.

				m_BattleGuidePopup = temp.GetComponent<BattleGuidePopup>();
			}
			return m_BattleGuidePopup;
		}
		set
		{
			m_BattleGuidePopup = value;
		}
	}
	
	/// <summary>
	/// Null before any manager's Awake has run and after OnDestroy.
	/// </summary>
	public static PopupPanelManager Instance
	{
		get
		{
			return s_Instance;
		}
	}


	/// <summary>
	/// Registers with the back button manager so AppBackButtonClick receives presses while this
	/// object is enabled.
	/// </summary>
	void OnEnable() {
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable() {
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Awake()
	{
		s_Instance = this;

		m_transform = this.transform;
	}

	void OnDestroy()
	{
		s_Instance = null;
	}

	
	public void Initialize()
	{
		gameObject.SetActive(true);

		Debug.Log("Initialize");
	}
	
	/// <summary>
	/// Hides the other popups through their fields, not their properties, so popups that were never
	/// opened are not created just to be hidden.
	/// </summary>
	public void ShowClearPopup(bool bShow = true)
	{
		gameObject.SetActive(true);
		TransformClear.gameObject.SetActive(true);
		if(m_TransformResult != null) {
			m_TransformResult.gameObject.SetActive(false);
		}
		
		if(m_TransformBattleCardInfo != null) {
			m_TransformBattleCardInfo.gameObject.SetActive(false);
		}

		if(m_TransformSkillInfoUse != null) {
			m_TransformSkillInfoUse.gameObject.SetActive(false);
		}
		if(m_TransformRankupReward != null) {
			m_TransformRankupReward.gameObject.SetActive(false);
		}
		
		Debug.Log("ShowClearPopup");
	}
	
	/// <summary>
	/// Both calls go through the property, so the result popup is created on first use even when
	/// bShow is false.
	/// </summary>
	public void ShowResultPopup(bool bShow)
	{
		gameObject.SetActive(true);
		TransformResult.gameObject.SetActive(bShow);
		TransformResult.GetComponent<BattleResultPopup>().SetPopupMove(bShow);
		
		Debug.Log("ShowResultPopup");
	}
	
	public void ShowBattleCardInfoPopup(bool bShow)
	{
		gameObject.SetActive(true);
		TransformBattleCardInfo.gameObject.SetActive(bShow);
		
		Debug.Log("ShowBattleCardInfoPopup");
	}

	public void ShowSkillInfoUsePopup()
	{
		gameObject.SetActive(true);
		TransformSkillInfoUse.gameObject.SetActive(true);
		
		Debug.Log("ShowSkillInfoUsePopup");
	}

	/// <summary>
	/// Reading TransformBattleCardInfo creates that popup if it does not exist yet.
	/// </summary>
	public bool IsShowSkillInfo()
	{
		return TransformBattleCardInfo.gameObject.activeSelf;
	}

	
	/// <summary>
	/// Uses the player's current HomeLv as the new rank and the level below it as the old one. For
	/// example, HomeLv 5 compares rank 4 with rank 5.
	/// </summary>
	public void ShowRankupRewardPopup(bool bShow)
	{
		gameObject.SetActive(true);
		TransformRankupReward.gameObject.SetActive(bShow);
		
		int nPrevRankLevel = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv - 1;
		int nNextRankLevel = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
		
		TransformRankupReward.GetComponent<RankUpRewardPopup>().SetRankReward(nPrevRankLevel, nNextRankLevel);
		
		Debug.Log("ShowRankupRewardPopup");
	}
	
	void	MenuBtnClick()
	{
		ShowMenuPopup(true);
	}
	
	/// <summary>
	/// Unlike the other Show methods, this does not activate the manager's own object first.
	/// </summary>
	public void ShowMenuPopup(bool bShow)
	{
		TransformMenu.gameObject.SetActive(bShow);
		
		Debug.Log("ShowMenuPopup");
	}
	
	/// <summary>
	/// Reading TransformMenu creates the menu popup if it has not been created yet.
	/// </summary>
	public bool IsShowMenuPopup()
	{
		if(TransformMenu == null) {
			return false;
		}
		
		return TransformMenu.gameObject.activeSelf;
	}

	/// <summary>
	/// Each back press handles at most one case: the guide first, then the skill info popup, then
	/// the menu, which opens only while the stage has not ended. The guide and skill info checks go
	/// through their properties, so those popups are created if missing. When the stage has ended
	/// and no popup is open, Waiting is left unchanged.
	/// </summary>
	public void AppBackButtonClick()
	{
		if(BattleGuidePopup != null && BattleGuidePopup.gameObject.activeSelf) {// 가이드가 가장 우선이여야 함.
			BattleGuidePopup.gameObject.SetActive(false);
			AppBackButtonManager.Instance.Waiting = false;//이거로 다른 오브젝트가 여기 코드로 못오게 함.
		}
		else if(TransformSkillInfoUse != null && TransformSkillInfoUse.gameObject.activeSelf) {
			TransformSkillInfoUse.gameObject.SetActive(false);
			AppBackButtonManager.Instance.Waiting = false;
		}
		else if( BattleSceneManager.Instance.m_CurrentBattleState != eSTATE_BATTLESCENE.STATE_STAGEEND ) {
			//다음과 같이 해야 팝업 코드가 따로 있지 않다도ㅓ 팝업이 보여진다.
			Instance.ShowMenuPopup(true);
			AppBackButtonManager.Instance.Waiting = false;
		}
	}

	/// <summary>
	/// Outside the tutorial, returns the saved PlayerPrefs value, which is 0 if the key was never
	/// written.
	/// </summary>
	public int IsDontShowLosePopup() {
		if(TutorialManager.CreateInstance) {
			return 1;// 튜토리얼일때도 처음 한번만 보임, 그래서 1로 처리함.
		}
		return PlayerPrefs.GetInt(c_SaveLosePopup);
	}

	public void	ShowBattleLosePopup(System.Action ActionClose)
	{
		BattleLosePopup.gameObject.SetActive(true);
		BattleLosePopup.ShowLosePopup(ActionClose);
	}

	/// <summary>
	/// Outside the tutorial, returns the saved PlayerPrefs value, which is 0 (ePopGuideType.NONE)
	/// if the guide was never marked as seen.
	/// </summary>
	public int IsDontShowGuidePopup() {
		if(TutorialManager.CreateInstance) {
			return 1;// 튜토리얼일때도 처음 한번만 보임, 그래서 1로 처리함.
		}
		return PlayerPrefs.GetInt(c_SaveGuidePopup);
	}
	
	void GuideBtnClick()
	{
		BattleGuidePopup.gameObject.SetActive(true);
	}
}
