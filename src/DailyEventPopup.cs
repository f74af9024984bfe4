/*
 * Shows the daily login attendance calendar. Awake reads the event type and login count from the
 * player's asset info and picks today's entry, zero-based, then sets the header text. Start marks
 * today as seen in PlayerPrefs and fills 28 DailyEventItem cells. IsValidShowDailyEvent compares
 * that stored mark with the current login count, so the popup appears once per count value per
 * user.
 */
using UnityEngine;

public class DailyEventPopup : MonoBehaviour
{
	public Transform m_ParentBox;
	public Transform m_ParentList;
	public Transform m_ParentFull;
	
	private int m_nDay;
	private int m_nType;
	
	private Dailyevent m_DailyEventData;

    /// <summary>
    /// The PlayerPrefs key has the user handle substituted in, so each account keeps its own seen
    /// mark.
    /// </summary>
    const string c_strSaveDay = "DailyEvent{0}";
    const int c_nSaveYear = 1000;
    const int c_nSaveMonth = 50;
    const int c_MaxEventCount = 28;     // 최대 연속출석 수
    public string SaveUserDaily
    {
        get
        {
            return string.Format(c_strSaveDay,
            PlayerAssetManager.Instance.AssetInfo.UserHandle);
        }
    }
	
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
        // 데일리 이벤트의 타입과 순번
        m_nType = PlayerAssetManager.Instance.AssetInfo.DailyLoginXml;
		// DailyLogin is one-based, so day 1 maps to index 0.
		m_nDay = PlayerAssetManager.Instance.AssetInfo.DailyLogin - 1;
		m_DailyEventData = DBManager.Instance.GetDailyEvent(m_nType, m_nDay);
		
        // 각 Text의 셋팅
		SetStaticText();
	}
	
	void Start()
	{
        // Data Save
        SaveDailyEvent();
		
        for (int i = 0; i < c_MaxEventCount; i++)		// 현재 최대 출석 수 28 일
        {
            Dailyevent DailyEventData = DBManager.Instance.GetDailyEvent(m_nType, i);
            // Today's cell is found by reference equality with the entry fetched in Awake. It
            // matches only if the table returns the same object for the same type and day.
            bool bToday = ((object)DailyEventData == (object)m_DailyEventData)  ? true : false;
			m_ParentList.Find(string.Format("DailyEventItem{0}", i)).GetComponent<DailyEventItem>().SetEventItem(m_nDay, DailyEventData, bToday);
        }

        // Once the day index reaches 28 (DailyLogin 29 or more), the completed overlay is shown.
        bool bFull = (m_nDay >= c_MaxEventCount);
        m_ParentFull.gameObject.SetActive(bFull);
	}
	
	private void SetStaticText()
	{
        // 최근 출석
        UILabel LabelInfo = m_ParentBox.Find("LabelInfo").GetComponent<UILabel>();
        LabelInfo.text = string.Format(DBManager.Instance.GetText("dailyevent_reward0"), m_nDay + 1);

        // 출석 완료
        if (m_nDay >= c_MaxEventCount)
        {
            // Replaces the day-count header when the attendance run is finished.
            LabelInfo.text = DBManager.Instance.GetText("dailyevent_reward_29"); // "출석을 완료하였으므로 새로운 출석 이벤트를 기다려 주십시오.";
        }
	}

    public bool IsValidShowDailyEvent()
    {
        // Never shows during a tutorial.
        if (TutorialManager.CreateInstance) return false;

        // The stored value embeds the login count, so a new count reads as unseen even if the
        // popup was shown earlier.
        string stTodayTime = "DailyEventDay_" + PlayerAssetManager.Instance.AssetInfo.DailyLogin;
        if (PlayerPrefs.GetString(SaveUserDaily) != stTodayTime)
        {
            return true;
        }
        return false;
    }

    private void SaveDailyEvent()
    {
        string stTodayTime = "DailyEventDay_" + PlayerAssetManager.Instance.AssetInfo.DailyLogin;
        // Runs from Start, so merely opening the popup marks the current login count as seen.
        PlayerPrefs.SetString(SaveUserDaily, stTodayTime);
    }
	
	private void CloseBtnClick()
	{
		this.gameObject.SetActive(false);
	}

	public void AppBackButtonClick()
	{
		CloseBtnClick();
	}
}
