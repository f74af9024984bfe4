/*
 * Drives a gacha tab's price display. OnEnable refreshes the free-pull state first and stops there
 * if a free pull is ready; otherwise it shows one cost mode: mileage, ticket or cash on the RARE
 * tab, and friend points on any other tab. FixedUpdate keeps the free-pull countdown current.
 * Ticket mode lends m_ValueLabel to the panel's PlayerAssetUpdater; cash and mileage unbind it and
 * write fixed values.
 */
using UnityEngine;
using System;

public class RareGacha1Layout : MonoBehaviour
{
	private static Color CashColor   = new Color(0.4392157f, 0.6470588f, 0.9960784f);
	private static Color TicketColor = new Color(0.9607843f, 0.2549019f, 0.1137255f);
	private static Color FriendColor = new Color(0.7960784f, 0.9960784f, 0.0000000f);
	private static Color MileageColor = new Color(0.9921569f, 0.9372549f, 0.0039215f);

	public GachaSceneTab.eTabType m_TabType;
	public eChElement m_TabColor;
	public GameObject m_MileageIconObj;
	public GameObject m_CashIconObj;
	public GameObject m_FriendIconObj;
	public GameObject m_TicketIconObj;
	public GameObject m_MileageTitleObj;
	public GameObject m_NormalTitleObj;
	public GameObject m_TicketTitleObj;
	public UISlider m_FreeProgressBar;
	public TweenAlpha m_FreeProgressBarTw;
	public UILabel m_FreeProgressBarLabel;
	public GameObject m_FreeIconObj;
	public TweenAlphaGroup m_FreeIconTw;
	public UILabel m_FreeIconLabel;
	public UILabel m_ValueLabel;
	
	void Start()
	{

	}
	
	void FixedUpdate()
	{
		UpdateFreeGachaTime(false);
	}
	
	void OnEnable()
	{
		if (UpdateFreeGachaTime(true))
			return;
		
		switch(m_TabType)
		{
		case GachaSceneTab.eTabType.RARE:
			// On the RARE tab, mileage wins when the saved point is at least 110 and the tab
			// colour is nothing, then tickets if any are held, then cash. The off calls come
			// before the on call because FriendOnOff and NormalCashOnOff share m_NormalTitleObj,
			// and switching one off afterwards would hide the title.
			if(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GachaSavedPoint >= 110 && m_TabColor == eChElement.nothing)
			{
				TicketOnOff(false);
				NormalCashOnOff(false);
				FriendOnOff(false);
				MileageOnOff(true);
			}
			else if(SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket > 0)
			{
				MileageOnOff(false);
				NormalCashOnOff(false);
				FriendOnOff(false);
				TicketOnOff(true);					
			}
			else
			{	
				MileageOnOff(false);
				TicketOnOff(false);
				FriendOnOff(false);
				NormalCashOnOff(true);
			}
			break;
		default:
			MileageOnOff(false);
			TicketOnOff(false);
			NormalCashOnOff(false);
			FriendOnOff(true);
			break;
		}
	}

	private void FriendOnOff(bool flag)
	{
		if(flag)
		{
			m_FriendIconObj.SetActive(true);
			m_NormalTitleObj.SetActive(true);
			m_ValueLabel.text = 200.ToString();
			m_ValueLabel.color = FriendColor;
		}
		else
		{
			m_FriendIconObj.SetActive(false);
			m_NormalTitleObj.SetActive(false);
		}
	}

	private void NormalCashOnOff(bool flag)
	{
		if(flag)
		{
			m_CashIconObj.SetActive(true);
			m_NormalTitleObj.SetActive(true);
			PlayerAssetUpdater PlayerAssetUpdater = GachaScenePanel.Instance.GetComponent<PlayerAssetUpdater>();
			PlayerAssetUpdater.m_GachaTicketLabel = null;
			m_ValueLabel.text = 30.ToString();
			m_ValueLabel.color = CashColor;
		}
		else
		{
			m_CashIconObj.SetActive(false);
			m_NormalTitleObj.SetActive(false);
		}
	}

	private void TicketOnOff(bool flag)
	{

		if(flag)
		{
			m_TicketIconObj.SetActive(true);
			m_TicketTitleObj.SetActive(true);
			PlayerAssetUpdater PlayerAssetUpdater = GachaScenePanel.Instance.GetComponent<PlayerAssetUpdater>();
			PlayerAssetUpdater.m_GachaTicketLabel = m_ValueLabel;
			PlayerAssetUpdater.UpdateData();
			m_ValueLabel.color = TicketColor;
		}
		else
		{
			m_TicketIconObj.SetActive(false);
			m_TicketTitleObj.SetActive(false);
		}

	}

	private void MileageOnOff(bool flag)
	{
		if(flag)
		{
			m_MileageIconObj.SetActive(true);
			m_MileageTitleObj.SetActive(true);
			PlayerAssetUpdater PlayerAssetUpdater = GachaScenePanel.Instance.GetComponent<PlayerAssetUpdater>();
			PlayerAssetUpdater.m_GachaTicketLabel = null;
			m_ValueLabel.text = "1";
			m_ValueLabel.color = MileageColor;
		}
		else
		{
			m_MileageIconObj.SetActive(false);
			m_MileageTitleObj.SetActive(false);
		}

	}
	
	// FreeGachaStatus에 대한 렌더링이 이루어지는 함수
	// 본 함수의 반환값만 보고 프리가챠가 진행중인지 판단할 수 있다.
	private bool UpdateFreeGachaTime(bool bForced)
	{
		if(!bForced)
		{
			// Unforced calls skip the refresh and report true when the free state is already shown
			// (empty bar, free icon active) and no tutorial is running.
			if(TutorialManager.CreateInstance == false && m_FreeProgressBar.sliderValue <= 0.0f && m_FreeIconObj.activeSelf)
				return true;
		}
		else
		{
			// A forced refresh clears the free-state visuals first so the cost display can be
			// rebuilt.
			m_FreeIconObj.SetActive(false);
			m_FreeProgressBarTw.alpha = 1.0f;
			m_FreeProgressBarTw.enabled = false;
			m_ValueLabel.gameObject.SetActive(true);
		}

		// 사용할 값들 미리 지정
		DateTime lastFreeGachaTime = (m_TabType == GachaSceneTab.eTabType.RARE) ? GachaScenePanel.FreeGachaTime : GachaScenePanel.FreeFriendGachaTime;
		// The countdown length in seconds is 259200 (3 days) on the RARE tab and 86400 (1 day)
		// otherwise.
		uint margin = (uint)((m_TabType == GachaSceneTab.eTabType.RARE) ? (60 * 60 * 24 * 3) : (60 * 60 * 24));
		bool isFreeGacha = (m_TabType == GachaSceneTab.eTabType.RARE) ? GachaScenePanel.IsFreeGachaTime : GachaScenePanel.IsFreeFriendGachaTime;

		// During a tutorial, a free pull is never reported as ready.
		if(TutorialManager.CreateInstance)
			isFreeGacha = false;

		UIUtil.SetRemainTime(m_FreeProgressBar, lastFreeGachaTime, margin, true);
		if(isFreeGacha)	// 프리가챠가 준비되어 있다면
		{
			m_FreeProgressBarLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pull_free_basic");
			m_FreeIconObj.SetActive(true);
			m_FreeIconLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_TabType == GachaSceneTab.eTabType.RARE ? "ui_pull_free_3_5" : "ui_pull_free_2_5");
			m_FreeIconTw.Play(true);
			m_FreeIconTw.Reset();

			m_FreeProgressBarTw.Play(true);
			m_FreeProgressBarTw.Reset();

			m_ValueLabel.gameObject.SetActive(false);
			// Turning every cost mode off also hides the shared normal title, so it is reactivated
			// just after.
			FriendOnOff(false);
			NormalCashOnOff(false);
			TicketOnOff(false);
			MileageOnOff(false);
			m_NormalTitleObj.SetActive(true);
			m_ValueLabel.gameObject.SetActive(false);
		}
		else	// 프리가챠 준비 중이라면
		{
			m_FreeProgressBarLabel.text = UIUtil.ConvertToRemainTimeForFreeGacha(lastFreeGachaTime);
		}

		// A true result makes OnEnable skip choosing a cost mode.
		return isFreeGacha;
	}
}
