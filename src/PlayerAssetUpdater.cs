/*
 * Mirrors the player's assets held by PlayerAssetManager into optional NGUI labels and sliders,
 * and skips any field left null. While enabled, the component is registered with the manager; it
 * is deregistered on disable, and a full refresh runs as soon as it is enabled. UpdateData writes
 * the slower-changing values: currencies, stamina and LP counts and bars, level, the experience
 * bar and globes. FixedUpdate rewrites the recovery countdown labels and the buff timers on every
 * physics step. The slider bars use the foreground width read in Awake, so Awake has to run before
 * the first UpdateData.
 */
using UnityEngine;

public class PlayerAssetUpdater : MonoBehaviour
{
	public UILabel m_GoldLabel = null;
	public UILabel m_CashLabel = null;
	public UILabel m_GpLabel = null;
	public UILabel m_FpLabel = null;
	public UILabel m_GachaTicketLabel = null;
	public UILabel m_STLabel = null;
	public UILabel m_LPLabel = null;
	public UILabel m_OnlyLPLabel = null;		//LP값만 표시
	public UILabel m_LevelLabel = null;
	public UILabel m_RemainST = null;			//스태미나 회복 시간
	public UILabel m_RemainLP = null;			//LP 회복 시간
	public UILabel m_RemainGlobe = null;		//구슬 회복시간

	public UISlider m_STSlider = null;
	public UISlider m_LPSlider = null;
	public UISlider m_ExpSlider = null;

	public CUpdateGlobe m_UpdateGlobe = null;


	public GameObject m_BuffObjectList = null;




	/// <summary>
	/// Local x scale of a slider's Foreground, read in Awake before any bar is resized, and passed
	/// to UIUtil.GetSlicedProgressBarValue as the full-bar width.
	/// </summary>
	float m_fProgressBarFullSize = 0;

	void Awake()
	{
		if(m_STSlider != null)
		{
			m_fProgressBarFullSize = m_STSlider.transform.Find("Foreground").localScale.x;
		}
	
		if(m_LPSlider != null)
		{
			m_fProgressBarFullSize = m_LPSlider.transform.Find("Foreground").localScale.x;
		}
	}

	void OnEnable()
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.RegisterUpdater(this);
	
		// Refreshing here shows current values as soon as the component is enabled, instead of
		// whatever the labels held when it was disabled.
		UpdateData();
	}
	
	void OnDisable()
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.DeregisterUpdater(this);
	}

	void FixedUpdate()
	{
		if(m_RemainST != null)
		{
			// The remaining time comes in milliseconds and is scaled to seconds, floored at zero
			// and truncated: 90500 becomes 90, and -200 becomes 0.
			int remainTime = (int)Mathf.Max(0, SingletonBehaviour<PlayerAssetManager>.Instance.ShowRemainSTTime * 0.001f);	//초단위로
			m_RemainST.text = UIUtil.ConvertToCoolTimeStr(remainTime);

			// At full stamina the countdown is hidden. While recovering, an empty string from the
			// formatter is replaced, so a time is always shown.
			if(SingletonBehaviour<PlayerAssetManager>.Instance.ST == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina)
			{
				m_RemainST.text = string.Empty;
			}
			else if(m_RemainST.text == string.Empty)
			{
				//에러 방지..
				m_RemainST.text = "00:00";
			}
		}

		if(m_RemainLP != null)
		{
			// Uses the same conversion and hiding rule as stamina, comparing BP against MaxSpirit.
			int remainTime = (int)Mathf.Max(0, SingletonBehaviour<PlayerAssetManager>.Instance.ShowRemainSPTime * 0.001f);	//초단위로
			m_RemainLP.text = UIUtil.ConvertToCoolTimeStr(remainTime);
		
			if(SingletonBehaviour<PlayerAssetManager>.Instance.BP == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit)
			{
				m_RemainLP.text = string.Empty;
			}
			else if(m_RemainLP.text == string.Empty)
			{
				//에러 방지..
				m_RemainLP.text = "00:00";
			}
		}

		if(m_RemainGlobe != null)
		{
			int remainTime = (int)Mathf.Max(0, SingletonBehaviour<PlayerAssetManager>.Instance.ShowRemainGlobeTime*0.001f);	//초단위로
			m_RemainGlobe.text = UIUtil.ConvertToCoolTimeStr(remainTime);
			
			// Here the label is cleared when Globe equals 4, instead of comparing against a
			// maximum taken from AssetInfo.
			if(SingletonBehaviour<PlayerAssetManager>.Instance.Globe == 4)
			{
				m_RemainGlobe.text = string.Empty;
			}
			else if(m_RemainGlobe.text == string.Empty)
			{
				//에러 방지..
				m_RemainGlobe.text = "00:00";
			}
		}

		if(m_BuffObjectList != null)
		{
			// Expects a CMainBuffItemList component on the buff list object and fetches it again
			// on every physics step.
			m_BuffObjectList.GetComponent<CMainBuffItemList>().UpdateBuffItemRemainTime();
		}

	}

	/// <summary>
	/// Reads every value fresh from the singletons on each call, so repeated calls simply overwrite
	/// the widgets with the manager's current state.
	/// </summary>
	public virtual void UpdateData()
	{
		if(m_GoldLabel != null)
		{
			m_GoldLabel.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.Gold);
		}

		if(m_CashLabel != null)
		{
			m_CashLabel.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.Cash);
		}

		if(m_GpLabel != null)
		{
			m_GpLabel.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.GP);
		}

		if(m_FpLabel != null)
		{
			m_FpLabel.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.FP);
		}

		if(m_GachaTicketLabel != null)
		{
			// The ticket count is shown without thousands separators, unlike the currencies above.
			m_GachaTicketLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket.ToString();
		}

		if(m_STLabel != null)
		{
			// Shown as current/max, for example 35/120.
			m_STLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina + "/" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
		}

		if(m_STSlider != null)
		{
			//스테미너 바
			float stamina = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
			float maxStamina = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
			float SliderValue = UIUtil.GetSlicedProgressBarValue(m_STSlider.transform, m_fProgressBarFullSize, stamina, maxStamina);
			// Clamped to 0..1, but this value is used only when the maximum is positive; otherwise
			// the bar is forced empty.
			SliderValue = Mathf.Clamp( SliderValue, 0, 1 );

			if(maxStamina > 0)
			{
				m_STSlider.sliderValue = SliderValue;
			}
			else
			{
				m_STSlider.sliderValue = 0;
			}
		}
		
		if(m_LPLabel != null)
		{
			m_LPLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit + "/" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;
		}
		
		//LP 텍스트
		if(m_OnlyLPLabel != null)
		{
			m_OnlyLPLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit.ToString();
		}
		
		//LP 게이지바
		if(m_LPSlider != null)
		{
			float lP = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit;
			float maxLP = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;

			// Uses the same full width captured in Awake as the stamina bar.
			float SliderValue = UIUtil.GetSlicedProgressBarValue(m_LPSlider.transform, m_fProgressBarFullSize, lP, maxLP);
			SliderValue = Mathf.Clamp( SliderValue, 0, 1 );

			if(maxLP > 0)
			{
				m_LPSlider.sliderValue = SliderValue;
			}
			else
			{
				m_LPSlider.sliderValue = 0;
			}
		}

		if(m_LevelLabel != null)
		{
			m_LevelLabel.text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();
		}

		if(m_ExpSlider != null)
		{
			// Progress within the current level is the experience above this level's total,
			// divided by the span to the next level's total. For example, totals of 100 and 250
			// with HomeExp 175 give 75/150 = 0.5.
			int CurLevelTotalExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv);
			int NextLevelTotalExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv + 1);
			float LevelDiffExp = (float)(NextLevelTotalExp - CurLevelTotalExp);

			float SliderValue = ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurLevelTotalExp) / LevelDiffExp;
			SliderValue = Mathf.Clamp( SliderValue, 0, 1 );

			m_ExpSlider.sliderValue = SliderValue;
		}

		if(m_UpdateGlobe != null)
		{
			// Passes one less than the globe count, so 3 globes becomes 2.
			m_UpdateGlobe.UpdateEnableGlobe(SingletonBehaviour<PlayerAssetManager>.Instance.Globe - 1);
		}
	}
}
