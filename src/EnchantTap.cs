/*
 * Drives a Unity tab where the player picks one base card and fills material slots in order,
 * previews the gold, exp, limit-break, trade and plus-bonus outcome, sends the enchant request,
 * and then animates the server's result. eEnchantStep moves from NOT_SELECT to BASE_SELECT to
 * MAT_SELECT, and SetStep swaps the card list's click handler and panels at each change. PutInMat
 * and RemoveMat adjust the Expected* totals in place, and each setter redraws its own UI.
 * ConfirmEnchant snapshots the base into m_PerformCard before sending. OnRecvEnchant plays the
 * material effects, the base effect's OnFinished starts EnchantResultRoutine, and that routine
 * compares the refreshed card with the snapshot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EnchantTap : MonoBehaviour {
	/// <summary>
	/// 제작 단계 인덱스
	/// </summary>
	enum eEnchantStep {
		NOT_SELECT,
		BASE_SELECT,
		MAT_SELECT,
		SELECT_COMPLETE,
	}

	/// <summary>
	/// 증강에 의해서 획득하는 +보너스 효과 정보
	/// </summary>
	public class PlusBonusResultInfo {
		/// <summary>
		/// 보너스 시도 여부
		/// </summary>
		public bool IsTried { get; set; }

		/// <summary>
		/// 보너스가 있을경우 얻은 내림 보너스 
		/// </summary>
		public int POWPlusCnt { get; set; }

		/// <summary>
		/// 보너스가 있을경우 얻은 지식 보너스 
		/// </summary>
		public int TECPlusCnt { get; set; }

		/// <summary>
		/// 보너스가 있을경우 얻은 체력 보너스
		/// </summary>
		public int PHYPlusCnt { get; set; }

		/// <summary>
		/// 보너스가 있을경우 얻은 순발 보너스
		/// </summary>
		public int SPDPlusCnt { get; set; }

		/// <summary>
		/// Called at the start of every result routine so deltas from an earlier enchant never
		/// carry over.
		/// </summary>
		public void Clear() {
			IsTried = false;
			POWPlusCnt = 0;
			TECPlusCnt = 0;
			PHYPlusCnt = 0;
			SPDPlusCnt = 0;
		}

		/// <summary>
		/// For example, tried with all four counts at 0 gives false, and tried with POWPlusCnt 1
		/// gives true.
		/// </summary>
		public bool IsTrySuccess { get { return IsTried && POWPlusCnt + TECPlusCnt + PHYPlusCnt + SPDPlusCnt > 0; } }
	}

	public CardManagePopupUI m_CardManagePopupUI;
	public CardListUI m_CardListUI;
	public UILabel m_ExpectedGoldLabel;
	public UILabel m_ExpectedExpLabel;
	public CardListUIContentCopy m_BaseContent;
	public TweenAlpha m_BaseLimitBreakTween;
	public TweenAlpha m_BaseLimitBreakTween2;
	/// <summary>
	/// Filled slots are kept contiguous from index 0; RemoveMat shifts later slots left to keep
	/// that rule.
	/// </summary>
	public List<CardListUIContentCopy> m_MatContentList;

	public GameObject m_BaseNoticeBarObj;
	public CardStatCtrls m_BaseStatCtrls;
	public GameObject m_MatNoticeBarObj;
	public GameObject m_MatActiveCtrlsObj;
	public UIButton m_EnchantBtn;

	public EnchantBasePerfomBehaviour m_BaseEnchantEffects;
	public MovieClipBehaviour m_LvUpSwf;
	public GameObject m_LvUpEffectObj;
	public UILabel m_PAGrowthLabel;
	public UILabel m_TTGrowthLabel;
	public TweenAlphaGroup m_ExpectedPlusBonusEffTw;
	public PlusBonusResultEffectBehaviour m_PlusBonusResultEffect;
	public UIButtonMessage m_ScreenCoverBtnMsg;
	public UILabel m_BaseNoticeLabel;
	public UILabel m_MatNoticeLabel;
	public UILabel m_EnchantBtnLabel;

	/// <summary>
	/// Number of filled material slots, which is also the index of the next free slot; a slot's
	/// SelectNum is its index plus one.
	/// </summary>
	int m_CurIdx;
	int m_ExpectedGold;
	/// <summary>
	/// Assign through the property, not the field: the setter also recolors the label against the
	/// player's gold and refreshes the button text.
	/// </summary>
	public int ExpectedGold {
		get { return m_ExpectedGold; }
		private set {
			m_ExpectedGold = value;
			m_ExpectedGoldLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_upg_gold"), value.ConvertToNumStrWithComma());
			bool isNotEnough = SingletonBehaviour<PlayerAssetManager>.Instance.Gold < m_ExpectedGold;
			m_ExpectedGoldLabel.color = isNotEnough ? m_ShortageGoldFontColor : m_EnoughGoldFontColor;
			RefreshEnchantBtnLabel();
		}
	}
	/// <summary>
	/// Channels are divided by 255 because Unity's Color takes components in the 0 to 1 range.
	/// </summary>
	private static Color m_EnoughGoldFontColor = new Color(254f / 255f, 198f / 255f, 71f / 255f);
	private static Color m_ShortageGoldFontColor = new Color(254f / 255f, 90f / 255f, 0f / 255f);

	int m_ExpectedExp;
	/// <summary>
	/// The setter also redraws the base card's level preview and exp progress bar.
	/// </summary>
	public int ExpectedExp {
		get { return m_ExpectedExp; }
		private set {
			m_ExpectedExp = value;
			m_ExpectedExpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_upg_exp"), value.ConvertToNumStrWithComma());
			PrintBaseExpectedExpInfo();
		}
	}

	int m_ExpectedLimitBreakCnt;
	/// <summary>
	/// Counts materials that pass IsLimitBreakableCondition; it can exceed the base's remaining
	/// breaks, and PrintBaseLvAfterEnchantLabel clamps it.
	/// </summary>
	public int ExpectedLimitBreakCnt {
		get { return m_ExpectedLimitBreakCnt; }
		private set {
			m_ExpectedLimitBreakCnt = value;
			PrintBaseExpectedLimitBreakInfo();
		}
	}

	int m_ExpectedPlusBonusRate;
	/// <summary>
	/// Sum of per-material rates; the label caps the shown value at 100, and EnchantResultRoutine
	/// uses a positive sum to mark a bonus as tried.
	/// </summary>
	public int ExpectedPlusBonusRate {
		get { return m_ExpectedPlusBonusRate; }
		private set {
			m_ExpectedPlusBonusRate = value;
			PrintBaseExpectedPlusBonusRateInfo();
		}
	}

	int m_TradeMediumCnt;
	/// <summary>
	/// Counts materials meeting IsTradableCondition; any positive value turns on the base's trade
	/// marker and switches the button text.
	/// </summary>
	public int TradeMediumCnt {
		get { return m_TradeMediumCnt; }
		private set {
			m_TradeMediumCnt = value;
			if (m_BaseContent.CardInfo != null) {
				m_BaseContent.IsTradeOn = value > 0;
			}
			RefreshEnchantBtnLabel();
		}
	}

	/// <summary>
	/// One instance reused for every result and cleared at the start of EnchantResultRoutine.
	/// </summary>
	PlusBonusResultInfo m_PlusBonusResultInfo = new PlusBonusResultInfo();

	/// <summary>
	/// Set in Start and reset in OnDestroy, so it is null before Start has run.
	/// </summary>
	public static EnchantTap Instance { get; private set; }

	#region Monobehaviour funcs
	void OnDestroy() {
		Instance = null;
	}

	/// <summary>
	/// isInit forces SetStep to rebuild the panels even when m_CurStep already equals NOT_SELECT.
	/// </summary>
	void OnEnable() {
		SetStep(eEnchantStep.NOT_SELECT, true);
		m_CardListUI.CheckUsingAtFormation(false, false);
	}

	void Start() {
		Instance = this;
		m_BaseNoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_upg_1");
		m_MatNoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_upg_2");
		m_EnchantBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_upg_run");
		// A frame script on the clip's last frame hides the level-up clip, so each StartLvUpEffect
		// plays it once.
		m_LvUpSwf.movieClip.addFrameScript(m_LvUpSwf.movieClip.totalFrames, ((e) => {
			m_LvUpSwf.gameObject.SetActive(false);
		}));
		m_LvUpSwf.gameObject.SetActive(false);
		// The base effect's finish callback chains into the exp animation coroutine.
		m_BaseEnchantEffects.OnFinished = () => {
			StartCoroutine(EnchantResultRoutine());
		};
	}

	/// <summary>
	/// Stops every effect and coroutine first, so a half-played result cannot call back into the
	/// tab after the reset.
	/// </summary>
	void OnDisable() {
		m_LvUpSwf.gameObject.SetActive(false);
		m_BaseEnchantEffects.Stop();
		foreach (var content in m_MatContentList) {
			content.GetComponent<EnchantMatPerfomBehaviour>().Stop();
		}
		ScreenCoverOff();
		StopAllCoroutines();

		SetStep(eEnchantStep.NOT_SELECT, true);
		m_CardListUI.UncheckAll();
	}
	#endregion

	/// <summary>
	/// Priority is gold shortage, then trade, then plain enchant; for example, with 500 gold and
	/// ExpectedGold 800, the fail text shows even if a trade material is present.
	/// </summary>
	private void RefreshEnchantBtnLabel() {
		string labelStr = null;
		if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < ExpectedGold) {
			labelStr = "ui_ch_upg_run_fail";
		} else if (TradeMediumCnt > 0) {
			labelStr = "ui_trade_action";
		} else {
			labelStr = "ui_ch_upg_run";
		}
		m_EnchantBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(labelStr);
	}

	/// <summary>
	/// Stops at the first empty slot and removes at most the first material now marked favorite,
	/// then has the list re-evaluate which cards are blocked.
	/// </summary>
	public void OnRefreshFavorite() {
		if (m_CurStep == eEnchantStep.BASE_SELECT || m_CurStep == eEnchantStep.MAT_SELECT) {
			for (var i = 0; i < m_MatContentList.Count; i++) {
				var matInfo = m_MatContentList[i].CardInfo;
				if (matInfo == null) {
					break;
				}
				if (matInfo.Favorite == fs_card_status.FAVORITE) {
					RemoveMat(i);
					break;
				}
			}

			m_CardListUI.CheckSelectedAndFavorite(CheckFuncOnBaseSelect);
		}
	}

	#region For base
	eEnchantStep m_CurStep;
	/// <summary>
	/// A null listContentAction leaves the list's previous click handler in place, so MAT_SELECT
	/// keeps the material handler installed by BASE_SELECT. The enchant button is enabled only in
	/// MAT_SELECT.
	/// </summary>
	private void SetStep(eEnchantStep step, bool isInit = false) {
		if (step == m_CurStep && isInit == false)
			return;

		var isMatCtrlEnable = false;
		System.Action<CardListUIContent> listContentAction = null;
		switch (step) {
			case eEnchantStep.NOT_SELECT:
				m_BaseNoticeBarObj.SetActive(true);
				m_BaseStatCtrls.gameObject.SetActive(false);
				m_MatNoticeBarObj.SetActive(false);
				m_MatActiveCtrlsObj.SetActive(false);

				Clear(false);
				listContentAction = OnClickListContentForSelectBase;

				m_CardListUI.CheckEnchantable(true);
				break;

			case eEnchantStep.BASE_SELECT:
				m_BaseNoticeBarObj.SetActive(false);
				m_BaseStatCtrls.gameObject.SetActive(true);
				m_MatNoticeBarObj.SetActive(true);
				m_MatActiveCtrlsObj.SetActive(false);

				// When coming back from MAT_SELECT (the last material removed), the current
				// handler and list flags are still right, so they are not reset.
				if (m_CurStep == eEnchantStep.NOT_SELECT || m_CurStep == eEnchantStep.SELECT_COMPLETE) {
					listContentAction = OnClickListContentForSelectMat;
					m_CardListUI.CheckUsingAtFormationAndFavorite(true, CheckFuncOnBaseSelect);
				}

				// Reached when the result animation finishes or is skipped, so any pending mission
				// reward popup shows after the enchant result.
				if (m_CurStep == eEnchantStep.SELECT_COMPLETE) {
					Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
				}
				break;

			case eEnchantStep.MAT_SELECT:
				m_BaseNoticeBarObj.SetActive(false);
				m_BaseStatCtrls.gameObject.SetActive(true);
				m_MatNoticeBarObj.SetActive(false);
				m_MatActiveCtrlsObj.SetActive(true);

				isMatCtrlEnable = true;
				break;

			case eEnchantStep.SELECT_COMPLETE:
				m_ScreenCoverBtnMsg.gameObject.SetActive(true);
				m_BaseNoticeBarObj.SetActive(false);
				m_BaseStatCtrls.gameObject.SetActive(true);
				m_MatNoticeBarObj.SetActive(false);
				m_MatActiveCtrlsObj.SetActive(false);
				// A no-op handler makes list clicks do nothing while the result plays.
				listContentAction = (content) => { };

				m_CardListUI.ForEach(d => d.IsUsed = true);
				break;
		}

		m_EnchantBtn.SetEnableWithLabel(isMatCtrlEnable, isInit);

		if (listContentAction != null) {
			m_CardListUI.OnClickContentFunc = listContentAction;
		}
		m_CurStep = step;
	}

	/// <summary>
	/// A true result flags the list card as blocked. Checks run in order and the first match wins:
	/// no base yet, the base itself, a fully plused base, a manager base, card 10901, then trade
	/// materials; any other card stays selectable.
	/// </summary>
	private bool CheckFuncOnBaseSelect(InvenCard contentCard) {
		if (m_BaseContent.CardInfo == null)
			return true; // 아직 셀렉돼서 정보가 있는 베이스가 없을경우, true 리턴

		if (m_BaseContent.CardInfo == contentCard)
			return true;

		if (m_BaseContent.CardInfo.IsFullPlused)
			return contentCard.CharInfo.IsBonusMedium; // 최고 레벨 보너스 꽉 찰시, 보너스 카드 선택 불가

		if (m_BaseContent.CardInfo.CharInfo.Ch_Position.IsManager()) {
			return contentCard.CharInfo.IsBonusMedium || contentCard.CharInfo.IsTradeMedium; // 매니저일경우, 보너스 또는 친분카드 선택 불가
		}

		// Reads Ch_Value from the DB character for the base's Ch_Number, not from the base's own
		// CharInfo.
		if (contentCard.ID == 10901) {
			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_BaseContent.CardInfo.CharInfo.Ch_Number);
			return ch.Ch_Value >= 5; //증강카드 일경우, 에픽난이도 이상일때 선택 불가
		}

		if (contentCard.CharInfo.IsTradeMedium) {
			// 트레이드 조건이 아닐경우 선택불가
			return IsTradableCondition(m_BaseContent.CardInfo, contentCard) == false;
		}

		return false;
	}

	/// <summary>
	/// Every base requirement must hold before the material ID is checked. Example: an evolved,
	/// fully limit-broken base with Ch_Value 3 gives true with material 13901 and false with 23901.
	/// </summary>
	private bool IsTradableCondition(InvenCard baseCard, InvenCard matCard) {
		if (baseCard == null || matCard == null)
			return false;

		if (baseCard.CharInfo.Ch_Base_Gp == 0) {
			return false; // 베이스가 희귀도가 0일경우(트레이드불가), 무조건 false
		}

		if (baseCard.CharInfo.Ch_Position.IsManager() || baseCard.CharInfo.IsMainCharacter) {
			return false; // 매니저, 또는 주인공일시, 무조건 false
		}

		if (baseCard.CharInfo.IsEvolutioned == false || baseCard.LimitBreakCnt < baseCard.MaxLimitBreakCnt) {
			return false; // 칸셀이아니거나(진화안됨), 한계돌파가 모두되지 않았으면 false
		}

		#region 트레이드 조건
		if (matCard.ID == 13901) {
			return baseCard.CharInfo.Ch_Value < 5; //일반난이도, ~ 희귀난이도일때만 true
		}

		if (matCard.ID == 23901) {
			return baseCard.CharInfo.Ch_Value >= 5; //에픽난이도, ~ 레전드난이도일때만 true
		}
		#endregion
		return false;
	}

	/// <summary>
	/// The totals are reset through their properties so every label refreshes. isIncludeBase false
	/// keeps the base card, which the result routine needs.
	/// </summary>
	private void Clear(bool isInit = false, bool isIncludeBase = true) {
		if (isIncludeBase) {
			m_BaseContent.Clear(true);
		}
		foreach (var content in m_MatContentList) {
			content.Clear(true);
		}

		m_CurIdx = 0;
		ExpectedGold = 0;
		ExpectedExp = 0;
		ExpectedLimitBreakCnt = 0;
		ExpectedPlusBonusRate = 0;
		TradeMediumCnt = 0;
	}

	/// <summary>
	/// Runs later, from the popup's confirm callback, so the step is checked again when it fires.
	/// </summary>
	private void OnSelectListContentAsBase(CardListUIContent listContent) {
		if (m_CurStep != eEnchantStep.NOT_SELECT)
			return;

		m_BaseContent.Copy(listContent.CardInfo, false);
		// Marking the list entry as used keeps it from being chosen again as base or material.
		listContent.CardInfo.CardListRenderData.IsUsed = true;

		PrintBase(listContent.CardInfo);
		SetStep(eEnchantStep.BASE_SELECT);

		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT8))
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}

	private void PrintBase(InvenCard cardInfo) {
		m_BaseStatCtrls.Print(cardInfo);
		m_BaseContent.PrintText(string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), cardInfo.Lv));
	}

	/// <summary>
	/// The bar shows progress inside the current level. Example: PrevReqExp 100, ReqExp 300, Exp
	/// 150 and ExpectedExp 100 give (250 − 100) / 200 = 0.75. Clamp01 holds it at 1 once the gain
	/// passes the next level, and a max-level card shows 0.
	/// </summary>
	private void PrintBaseExpectedExpInfo() {
		var baseCardInfo = m_BaseContent.CardInfo;
		if (baseCardInfo == null)
			return;

		PrintBaseLvAfterEnchantLabel();
		m_BaseStatCtrls.m_ExpectedExpProgressBar.sliderValue = baseCardInfo.IsMaxLv ? 0f : Mathf.Clamp01((baseCardInfo.Exp + ExpectedExp - baseCardInfo.PrevReqExp) / (float)(baseCardInfo.ReqExp - baseCardInfo.PrevReqExp));
	}

	/// <summary>
	/// The tweens are reset and replayed on every total change so the limit-break highlight
	/// restarts from the beginning.
	/// </summary>
	private void PrintBaseExpectedLimitBreakInfo() {
		var effectiveLimitBreakLoop = PrintBaseLvAfterEnchantLabel(); // 레벨업시 변경된 스탯 출력

		var limitBreakable = effectiveLimitBreakLoop > 0;
		m_BaseContent.IsLimitBreakOn = limitBreakable;

		m_BaseLimitBreakTween.enabled = limitBreakable;
		m_BaseLimitBreakTween2.enabled = limitBreakable;
		if (limitBreakable) {
			m_BaseLimitBreakTween.Play(true);
			m_BaseLimitBreakTween.Reset();
			m_BaseLimitBreakTween2.Play(true);
			m_BaseLimitBreakTween2.Reset();
		}
	}

	/// <summary>
	/// Returns the limit breaks that will actually apply, min(expected, remaining). Example: max 4,
	/// current 3, expected 2 gives 1. Only when the predicted level rises does it build an
	/// InvenCard with those breaks and levels added and show the stat differences; otherwise the
	/// labels are blanked.
	/// </summary>
	private int PrintBaseLvAfterEnchantLabel() {
		var baseCardInfo = m_BaseContent.CardInfo;
		if (baseCardInfo == null)
			return 0;

		var remainLimitBreakLoop = (baseCardInfo.MaxLimitBreakCnt - baseCardInfo.LimitBreakCnt);
		var minusLoop = Mathf.Min(ExpectedLimitBreakCnt, remainLimitBreakLoop);

		// The predicted level is computed against the card's current level cap, before any limit
		// break from this enchant.
		var lvAfterEnchant = NumValCalculator.CalcLv(baseCardInfo.Exp + ExpectedExp, baseCardInfo.CharInfo, baseCardInfo.CurMaxLv, (int)baseCardInfo.Lv);
		var incLv = lvAfterEnchant - baseCardInfo.Lv;

		if (incLv > 0) {
			InvenCard virtualInvenCardInfo = new InvenCard(baseCardInfo);
			virtualInvenCardInfo.LimitBreakCnt += (ushort)minusLoop;
			virtualInvenCardInfo.Lv += (ushort)incLv;

			m_BaseStatCtrls.m_POWIncLabel.text = string.Format("+{0}", virtualInvenCardInfo.POW - baseCardInfo.POW);
			m_BaseStatCtrls.m_TECIncLabel.text = string.Format("+{0}", virtualInvenCardInfo.TEC - baseCardInfo.TEC);
			m_BaseStatCtrls.m_PHYIncLabel.text = string.Format("+{0}", virtualInvenCardInfo.PHY - baseCardInfo.PHY);
			m_BaseStatCtrls.m_SPDIncLabel.text = string.Format("+{0}", virtualInvenCardInfo.SPD - baseCardInfo.SPD);
		} else {
			m_BaseStatCtrls.m_POWIncLabel.text = string.Empty;
			m_BaseStatCtrls.m_TECIncLabel.text = string.Empty;
			m_BaseStatCtrls.m_PHYIncLabel.text = string.Empty;
			m_BaseStatCtrls.m_SPDIncLabel.text = string.Empty;
		}
		return minusLoop;
	}

	private void PrintBaseExpectedPlusBonusRateInfo() {
		if (ExpectedPlusBonusRate > 0) {
			m_ExpectedPlusBonusEffTw.gameObject.SetActive(true);
			// The label shows the rate capped at 100%.
			m_ExpectedPlusBonusEffTw.transform.Find("Labels").Find("ValueLabel").GetComponent<UILabel>().text = string.Format("{0}%", Mathf.Min(ExpectedPlusBonusRate, 100));
			m_ExpectedPlusBonusEffTw.Play(true);
			m_ExpectedPlusBonusEffTw.Reset();
		} else {
			m_ExpectedPlusBonusEffTw.enabled = false;
			m_ExpectedPlusBonusEffTw.gameObject.SetActive(false);
		}
	}
	#endregion

	#region For mat
	/// <summary>
	/// Installed in NOT_SELECT. The popup's confirm button makes the clicked card the base.
	/// </summary>
	private void OnClickListContentForSelectBase(CardListUIContent listContent) {
		if (listContent.IsUsed)
			return;

		m_CardManagePopupUI.Open(listContent.CardInfo, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_select"), () => {
			OnSelectListContentAsBase(listContent);
		});

		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT6))
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
	}

	/// <summary>
	/// A selected entry (SelectNum above 0) is removed on click; an entry that is used but not
	/// selected, such as the base, is ignored.
	/// </summary>
	private void OnClickListContentForSelectMat(CardListUIContent listContent) {
		if (m_CurStep == eEnchantStep.NOT_SELECT)
			return;

		if (listContent.IsUsed && listContent.SelectNum == 0)
			return;

		if (listContent.SelectNum != 0) {
			RemoveMat(listContent.SelectNum - 1);
		} else {
			PutInMat(listContent);

			if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT10))
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}

	private void OnClickBaseContent(GameObject baseContentObj) {
		var baseContent = baseContentObj.GetComponent<CardListUIContentCopy>();
		m_CardManagePopupUI.Open(baseContent.CardInfo, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_unselect"), () => {
			SetStep(eEnchantStep.NOT_SELECT);
		});
	}

	private void OnClickMatContent(GameObject matContentObj) {
		// SelectNum is 1-based, so an empty slot (SelectNum 0) gives −1, which RemoveMat ignores.
		RemoveMat(matContentObj.GetComponent<CardListUIContentCopy>().SelectNum - 1);
	}

	/// <summary>
	/// Order matters only for speed; any one match allows a limit break. Card 10901 qualifies only
	/// when the base's DB Ch_Value is below 5.
	/// </summary>
	private bool IsLimitBreakableCondition(InvenCard baseCard, InvenCard matCard) {
		if (baseCard.CharInfo.Ch_Number == matCard.CharInfo.Ch_Number) {
			return true; //자신과 카드의 캐릭터번호가 같으면 한계돌파 가능
		}

		if (matCard.ID == 20901) {
			return true; //베테랑 한계돌파 가능
		}

		if (matCard.ID == 10901) {
			Character ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(baseCard.CharInfo.Ch_Number);
			return ch.Ch_Value < 5; //증강카드 일경우, 일반&희귀난이도일때만 한하여 선택 가능
		}

		return false;
	}

	/// <summary>
	/// A main-character card is refused with a notice; when every slot is full the click does
	/// nothing.
	/// </summary>
	private void PutInMat(CardListUIContent listContent) {
		if (listContent.CardInfo.CharInfo.IsMainCharacter) {
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_sell_hero_title", "ui_ch_menu_sell_hero");
			return;
		}

		if (m_CurIdx < m_MatContentList.Count) {
			var content = m_MatContentList[m_CurIdx++];
			content.gameObject.SetActive(true);
			content.Copy(listContent.CardInfo, false);
			content.SelectNum = m_CurIdx;

			// The price uses the base's level, and RemoveMat subtracts the same formula, so the
			// running total stays consistent.
			ExpectedGold += NumValCalculator.CalcEnchantPrice(m_BaseContent.CardInfo.Lv, content.CardInfo.CharInfo);
			ExpectedExp += NumValCalculator.CalcEnchantExp(content.CardInfo, CheckSameElementBonus(content, true));
			if (IsLimitBreakableCondition(m_BaseContent.CardInfo, content.CardInfo)) {
				ExpectedLimitBreakCnt += 1;
			}
			ExpectedPlusBonusRate += CalcPlusBonusRate(content, true);

			if (IsTradableCondition(m_BaseContent.CardInfo, content.CardInfo)) {
				TradeMediumCnt += 1;
			}

			SetStep(eEnchantStep.MAT_SELECT);
		}
	}

	/// <summary>
	/// Subtracts exactly what PutInMat added, then shifts later slots left. Example: with slots 0
	/// to 2 filled and idx 0, slot 0 takes slot 1, slot 1 takes slot 2, and the loop stops at i = 2
	/// with m_CurIdx 2. Removing the only material ends at i = 0 and returns to BASE_SELECT.
	/// </summary>
	private void RemoveMat(int idx) {
		if (idx < 0)
			return;

		var removeMatContent = m_MatContentList[idx];
		if (removeMatContent.CardInfo != null) {
			ExpectedGold -= NumValCalculator.CalcEnchantPrice(m_BaseContent.CardInfo.Lv, removeMatContent.CardInfo.CharInfo);
			ExpectedExp -= NumValCalculator.CalcEnchantExp(removeMatContent.CardInfo, CheckSameElementBonus(removeMatContent, false));
			if (IsLimitBreakableCondition(m_BaseContent.CardInfo, removeMatContent.CardInfo)) {
				ExpectedLimitBreakCnt -= 1;
			}
			ExpectedPlusBonusRate -= CalcPlusBonusRate(removeMatContent, false);

			if (IsTradableCondition(m_BaseContent.CardInfo, removeMatContent.CardInfo)) {
				TradeMediumCnt -= 1;
			}
		}

		removeMatContent.Clear(true);
		for (int i = idx; i < m_MatContentList.Count; i++) {
			if (i + 1 >= m_MatContentList.Count || m_MatContentList[i + 1].CardInfo == null) {
				m_CurIdx = i;
				if (i == 0) {
					SetStep(eEnchantStep.BASE_SELECT);
				}
				break;
			}
			m_MatContentList[i].Copy(m_MatContentList[i + 1].CardInfo, false);
			m_MatContentList[i].SelectNum = i + 1;

			// These calls run only to redraw the moved slot's element marker and rate; the totals
			// already cover these cards.
			CheckSameElementBonus(m_MatContentList[i], true); // 보여주기 갱신
			CalcPlusBonusRate(m_MatContentList[i], true);

			m_MatContentList[i + 1].Clear(false);
		}
	}

	/// <summary>
	/// The bool is passed to CalcEnchantExp; with bPrint it also shows the "*1.2" text and the exp
	/// icon on the slot.
	/// </summary>
	private bool CheckSameElementBonus(CardListUIContentCopy content, bool bPrint) {
		var bSameElement = content.CardInfo.CharInfo.Ch_Element == m_BaseContent.CardInfo.CharInfo.Ch_Element;
		if (bPrint) {
			content.PrintText(bSameElement ? "*1.2" : string.Empty);
			content.m_ExpSprObj.SetActive(bSameElement);
		}
		return bSameElement;
	}

	private int CalcPlusBonusRate(CardListUIContentCopy content, bool bPrint) {
		var bSameElement = content.CardInfo.CharInfo.Ch_Element == m_BaseContent.CardInfo.CharInfo.Ch_Element;
		// The cast truncates. Example: rate 7 on the same element gives 8.4, stored as 8.
		var plusBonusRate = (int)(content.CardInfo.CharInfo.Ch_Bonus_Rate * (bSameElement ? 1.2f : 1f));
		if (bPrint) {
			content.PlusBonusRate = plusBonusRate;
		}
		return plusBonusRate;
	}
	#endregion

	#region For enchant process
	/// <summary>
	/// Checks run in order: step, gold (offers the shop), trade onto a base with Ch_Value 6 or more
	/// (refused), then the first material with Ch_Value 4 or more or a manager position asks for
	/// confirmation before ConfirmEnchant.
	/// </summary>
	private void OnClickEnchantBtn() {
		if (m_CurStep != eEnchantStep.MAT_SELECT)
			return;

		if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < ExpectedGold) {
			MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold("ui_ch_upg_run_fail_buy_title", "ui_ch_upg_run_fail_buy");
			return;
		}

		if (TradeMediumCnt > 0 && m_BaseContent.CardInfo.CharInfo.Ch_Value >= 6) {
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_trade_title", "ui_trade_error");
			return;
		}

		foreach (var mat in m_MatContentList) {
			if (mat.CardInfo != null) {
				if (mat.CardInfo.CharInfo.Ch_Value >= 4) {
					MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmEnchant, "ui_ch_menu_enchant", "ui_guide_upg_2_error");
					return;
				}
				if (mat.CardInfo.CharInfo.Ch_Position.IsManager()) {
					MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmEnchant, "ui_ch_menu_enchant", "ui_guide_manager_sell_error");
					return;
				}
			}
		}

		ConfirmEnchant();
	}

	/// <summary>
	/// The snapshot is taken before sending so EnchantResultRoutine can compare the old card with
	/// the updated one.
	/// </summary>
	private void ConfirmEnchant() {
		m_PerformCard = new InvenCard(m_BaseContent.CardInfo);

		var req_enchant = new CS_Enchant();
		req_enchant.enchant_card = m_BaseContent.CardInfo.Handle;
		var resCardCnt = 0;
		foreach (var content in m_MatContentList) {
			if (content.CardInfo != null) {
				// Handles are packed from index 0 in slot order, skipping empty slots.
				req_enchant.resource_card[resCardCnt++] = content.CardInfo.Handle;
			}
		}
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req_enchant);

		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT12)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(false);
		}
	}

	private void StartLvUpEffect() {
		m_LvUpSwf.gameObject.SetActive(true);
		m_LvUpSwf.movieClip.gotoAndPlay(0);
		CSoundManager.Instance.PlaySound("snd_upgrade_levelup");
	}

	private void PrintGrowthValue(int val, UILabel targetLabel) {
		targetLabel.text = val > 0 ? string.Format("+{0}", val) : string.Empty;
	}

	private void StartPlusBonusResultEffect() {
		if (m_PlusBonusResultInfo.IsTried == false)
			return;

		SetScreenCoverClickFunc("OnClickPlusBonusResult");
		m_PlusBonusResultEffect.Open(m_PlusBonusResultInfo, () => ScreenCoverOff());
	}

	private void OnClickPlusBonusResult() {
	}
	#endregion

	/// <summary>
	/// A nonzero new_card means a trade: the result popup opens and the tab resets. Otherwise the
	/// base is re-read from the inventory and each filled material effect starts 0.05 s after the
	/// one before it.
	/// </summary>
	public void OnRecvEnchant(SC_Enchant msg) {
		// 획득한 카드가 있을경우
		if (msg.new_card != 0) {
			MsgBoxManager.Instance.MsgBoxReward.OpenTradeResult(msg, null);

			m_CardListUI.LoadFromInven();
			SetStep(eEnchantStep.NOT_SELECT);
			return;
		}

		SetStep(eEnchantStep.SELECT_COMPLETE);
		m_BaseContent.CardInfo = Singleton<Inventory>.Instance.GetCard(msg.enchanted_card);
		for (int matIdx = 0; matIdx < m_CurIdx; matIdx++) {
			m_MatContentList[matIdx].OnBeforePerfomStart();
			var matPerfomBehav = m_MatContentList[matIdx].GetComponent<EnchantMatPerfomBehaviour>();
			if (matIdx == 0) {
				// Only the first material's finish starts the base effect, passing how many
				// materials were used.
				matPerfomBehav.OnFinished = () => {
					m_BaseEnchantEffects.Play(m_CurIdx);
				};
			}
			matPerfomBehav.Play(matIdx * 0.05f);
		}
	}

	#region For perform
	InvenCard m_PerformCard;

	/// <summary>
	/// Skips the exp animation and jumps straight to the final state, still playing the level-up
	/// effect when the level rose since the snapshot.
	/// </summary>
	private void OnClickScreenCover() {
		StopAllCoroutines();
		ScreenCoverOff();
		InvenCard baseCardInfo = m_BaseContent.CardInfo;

		if (m_PerformCard.Lv < baseCardInfo.Lv)
			StartLvUpEffect();
		PrintBase(baseCardInfo);
		SetStep(eEnchantStep.BASE_SELECT);
		StartPlusBonusResultEffect();
	}

	/// <summary>
	/// UIButtonMessage sends a message by method name to its target, so the cover click calls
	/// whichever method is named here.
	/// </summary>
	private void SetScreenCoverClickFunc(string funcName) {
		m_ScreenCoverBtnMsg.gameObject.SetActive(true);
		m_ScreenCoverBtnMsg.enabled = true;
		m_ScreenCoverBtnMsg.target = gameObject;
		m_ScreenCoverBtnMsg.functionName = funcName;
	}

	private void ScreenCoverOff() {
		m_ScreenCoverBtnMsg.target = null;
		m_ScreenCoverBtnMsg.functionName = null;
		m_ScreenCoverBtnMsg.enabled = false;
		m_ScreenCoverBtnMsg.gameObject.SetActive(false);
		
		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT13)) {
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
		}
	}

	/// <summary>
	/// Newly gained limit-break indices run from the old count, for example 1 to 3 gives [1, 2].
	/// The plus counts are copied into the snapshot so only exp and level animate. Each pass fills
	/// exp to the snapshot's ReqExp while a level-up is pending, or adds the remaining exp
	/// otherwise.
	/// </summary>
	private IEnumerator EnchantResultRoutine() {
		var baseCardInfo = m_BaseContent.CardInfo;
		List<int> limitBreakIdxs = new List<int>();
		for (int i = 0, diffLimitBreak = baseCardInfo.LimitBreakCnt - m_PerformCard.LimitBreakCnt; i < diffLimitBreak; i++) {
			limitBreakIdxs.Add(m_PerformCard.LimitBreakCnt + i);
		}
		m_BaseEnchantEffects.PlayLimitBreakEffect(limitBreakIdxs);

		m_PlusBonusResultInfo.Clear();
		m_PlusBonusResultInfo.IsTried = ExpectedPlusBonusRate > 0;
		if (m_PlusBonusResultInfo.IsTried) {
			m_PlusBonusResultInfo.POWPlusCnt = baseCardInfo.POWPlusCnt - m_PerformCard.POWPlusCnt;
			m_PlusBonusResultInfo.TECPlusCnt = baseCardInfo.TECPlusCnt - m_PerformCard.TECPlusCnt;
			m_PlusBonusResultInfo.PHYPlusCnt = baseCardInfo.PHYPlusCnt - m_PerformCard.PHYPlusCnt;
			m_PlusBonusResultInfo.SPDPlusCnt = baseCardInfo.SPDPlusCnt - m_PerformCard.SPDPlusCnt;
		}

		m_PerformCard.LimitBreakCnt = baseCardInfo.LimitBreakCnt;
		m_PerformCard.POWPlusCnt = baseCardInfo.POWPlusCnt;
		m_PerformCard.TECPlusCnt = baseCardInfo.TECPlusCnt;
		m_PerformCard.PHYPlusCnt = baseCardInfo.PHYPlusCnt;
		m_PerformCard.SPDPlusCnt = baseCardInfo.SPDPlusCnt;

		var remainExp = baseCardInfo.Exp - m_PerformCard.Exp;

		Clear(false, false);
		m_CardListUI.LoadFromInven();
		// isInit is needed because the step is already SELECT_COMPLETE; the list reload has to be
		// marked used again and given the no-op handler.
		SetStep(eEnchantStep.SELECT_COMPLETE, true);

		const float intervalPerLv = 0.75f;
		var intervalPerLvForThisLoop = intervalPerLv;
		var bNeedLvUp = false;
		int targetExpForThisLoop = 0;
		float targetTimeForThisLoop = 0f;

		float prevExp = 0f;
		float expPerSec = 0f;
		float prevTime = 0f;

		SetScreenCoverClickFunc("OnClickScreenCover");
		yield return null;
		while (true) {
			bNeedLvUp = baseCardInfo.Lv > m_PerformCard.Lv;
			targetExpForThisLoop = bNeedLvUp ? m_PerformCard.ReqExp : m_PerformCard.Exp + remainExp;
			remainExp -= targetExpForThisLoop - m_PerformCard.Exp;

			prevExp = m_PerformCard.Exp;
			// A level-up pass takes a share of 0.75 s scaled by how much of the level is left,
			// with a floor of 1%. Example: ExpRate 0.6 gives 0.3 s.
			intervalPerLvForThisLoop = bNeedLvUp ? intervalPerLv * Mathf.Max(1f - m_PerformCard.ExpRate, 0.01f) : intervalPerLv;
			expPerSec = (targetExpForThisLoop - prevExp) / intervalPerLvForThisLoop;
			prevTime = Time.time;
			targetTimeForThisLoop = prevTime + intervalPerLvForThisLoop;
			while (true) {
				yield return null;
				var curTime = Time.time;
				var isEnd = false;
				// Between frames exp grows linearly with elapsed time; the last frame snaps to the
				// exact target so truncation leaves no gap.
				if (curTime >= targetTimeForThisLoop) {
					isEnd = true;
					m_PerformCard.Exp = targetExpForThisLoop;
				} else {
					prevExp += expPerSec * (curTime - prevTime);
					m_PerformCard.Exp = (int)prevExp;
					prevTime = curTime;
				}
				PrintBase(m_PerformCard);

				if (isEnd) {
					break;
				}
			}

			if (bNeedLvUp) {
				StartLvUpEffect();
			} else {
				break;
			}
		}
		PrintBase(baseCardInfo);

		// Going from SELECT_COMPLETE to BASE_SELECT reinstalls the material handler and may show
		// the mission reward popup.
		SetStep(eEnchantStep.BASE_SELECT);

		ScreenCoverOff();
		StartPlusBonusResultEffect();
	}
	#endregion
}
