/*
 * Fills the main screen's top player panel from PlayerAssetManager on Awake. It attaches counting
 * and slider components that animate the LP (Spirit) and ST (Stamina) values and the rank gauge.
 * Child objects are found by name under m_transform, so each named child must exist or the
 * .gameObject access fails. DestroyIncUserInfo removes one component of each kind from the same
 * five children. The remaining handlers forward button presses to MenuMain or to the shop message
 * box.
 */
using UnityEngine;

public class MainTopUserInfo : TopUserInfo
{
	/// <summary>
	/// Length of every counter and slider animation; only the sliders also wait c_fDelayTime before
	/// starting.
	/// </summary>
	private const float c_fIncreaseTime	= 0.8f;
	private const float c_fDelayTime	= 0.5f;

	protected override void Awake()
	{
		// m_transform and m_fProgressBarFullSize are inherited from TopUserInfo, and the base
		// Awake runs before they are used below.
		base.Awake();

		SetIncreaseUserInfo();
	}

	private void SetIncreaseUserInfo()
	{
		CIncreaseNum IncNum = null;
		GameObject _LV_LabelObj = m_transform.Find("LabelRank").gameObject;	
		// The rank label is set directly from HomeLv, with no animation.
		_LV_LabelObj.GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

		GameObject _LP_LabelObj = m_transform.Find("LabelLP").gameObject;
		// The suffix carries the maximum after a slash, so the label reads as current over
		// maximum.
		string _LP_Suffix = string.Format("/{0}", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit);
		IncNum = _LP_LabelObj.AddComponent("CIncreaseNum") as CIncreaseNum;
		IncNum.SetIncreaseNumber(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit, c_fIncreaseTime, null, null, _LP_Suffix); 

		GameObject _ST_LabelObj = m_transform.Find("LabelST").gameObject;
		string _ST_SubFix = string.Format("/{0}", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina);
		IncNum = _ST_LabelObj.AddComponent("CIncreaseNum") as CIncreaseNum;
		IncNum.SetIncreaseNumber(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina, c_fIncreaseTime, null, null, _ST_SubFix);

		CSmoothIncreaseUISlider IncBar = null;
		float start = 0.0f;
		float end = 0.0f;
		// The rank gauge covers one level: if the total required exp is 1000 at the effective
		// level and 1500 at the next, the span is 500.
		int startHomeExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int endHomeExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);
		float fTotalHomeGage = endHomeExp - startHomeExp;

		GameObject _RankObj = m_transform.Find("RankGage").gameObject;
		IncBar = _RankObj.AddComponent("CSmoothIncreaseUISlider") as CSmoothIncreaseUISlider;
		// Continuing the example, HomeExp 1200 is 200 into the level, giving a fill of 0.4. The
		// level comes from EffectHomeLv, while the label shows HomeLv.
		float fCurHomeGage = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - startHomeExp;
		float curPercent = fCurHomeGage / fTotalHomeGage;
		IncBar.SetParam(0.0f, curPercent, c_fIncreaseTime, c_fDelayTime);

		GameObject _LP_ProgressBarObj = m_transform.Find("ProgressBarLP").gameObject;
		IncBar = _LP_ProgressBarObj.AddComponent("CSmoothIncreaseUISlider") as CSmoothIncreaseUISlider;
		float cur_LP = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit;
		float max_LP = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;
		// Both ends pass through the sliced-bar helper, so the slider runs from the empty value to
		// the current LP in the bar's own units.
		start = UIUtil.GetSlicedProgressBarValue(_LP_ProgressBarObj.transform, m_fProgressBarFullSize, 0, max_LP);
		end = UIUtil.GetSlicedProgressBarValue(_LP_ProgressBarObj.transform,m_fProgressBarFullSize, cur_LP, max_LP);
		IncBar.SetParam(start, end, c_fIncreaseTime, c_fDelayTime);

		GameObject _ST_ProgressBarObj = m_transform.Find("ProgressBarST").gameObject;
		IncBar = _ST_ProgressBarObj.AddComponent("CSmoothIncreaseUISlider") as CSmoothIncreaseUISlider;
		float cur_ST = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
		float max_ST = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
		start = UIUtil.GetSlicedProgressBarValue(_ST_ProgressBarObj.transform, m_fProgressBarFullSize, 0, max_ST);
		end = UIUtil.GetSlicedProgressBarValue(_ST_ProgressBarObj.transform, m_fProgressBarFullSize, cur_ST, max_ST);
		IncBar.SetParam(start, end, c_fIncreaseTime, c_fDelayTime);
	}

	/// <summary>
	/// Removes the animating components at once; each lookup is null-checked, so missing components
	/// are skipped.
	/// </summary>
	public void DestroyIncUserInfo()
	{
		CIncreaseNum IncNum = null;
		CSmoothIncreaseUISlider IncBar = null;
		GameObject _LP_LabelObj = m_transform.Find("LabelLP").gameObject;	
		IncNum = _LP_LabelObj.GetComponent<CIncreaseNum>();
		if (IncNum != null) GameObject.DestroyImmediate(IncNum);

		GameObject _ST_LabelObj = m_transform.Find("LabelST").gameObject;	
		IncNum = _ST_LabelObj.GetComponent<CIncreaseNum>();
		if (IncNum != null) GameObject.DestroyImmediate(IncNum);

		GameObject _RankObj = m_transform.Find("RankGage").gameObject;
		IncBar = _RankObj.GetComponent<CSmoothIncreaseUISlider>();
		if (IncBar != null) GameObject.DestroyImmediate(IncBar);

		GameObject _LP_ProgressBarObj = m_transform.Find("ProgressBarLP").gameObject;
		IncBar = _LP_ProgressBarObj.GetComponent<CSmoothIncreaseUISlider>();
		if (IncBar != null) GameObject.DestroyImmediate(IncBar);

		GameObject _ST_ProgressBarObj = m_transform.Find("ProgressBarST").gameObject;
		IncBar = _ST_ProgressBarObj.GetComponent<CSmoothIncreaseUISlider>();
		if (IncBar != null) GameObject.DestroyImmediate(IncBar);
	}

	public void BackBtnClick()
	{
		MenuMain.instance.onGotoBack();
	}
	public void HomeBtnClick()
	{
		MenuMain.instance.onGoToMain();

        // After returning to main, a tutorial waiting at STEP_MISSION16 is moved to its next step.
        if (TutorialManager.CreateInstance) {
            if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MISSION16))
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
	}

	private void RestoreSTBtnClick()
	{
		// Opens the shop box for the ST category.
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
	}

	private void RestoreLPBtnClick()
	{
		// LP restore uses the BP shop category.
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP);
	}

	private void BuyCashBtnClick()
	{
		MenuMain.instance.OpenBuyCashPage();
	}

	private void BuyGoldBtnClick()
	{
		MenuMain.instance.OpenBuyGoldPage();
	}
}
