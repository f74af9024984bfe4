using UnityEngine;

//패널 알파값 켰다 껐다 / 횟수 지정
public class CPanelAlphaCount : MonoBehaviour
{
    private UIPanel mPanel;

    public int TotalCount;       //Alpha값 On Off 횟수
    public float TotalTime;

    public float SwitchTime;    //Alpha값 On Off 시간
    public float OnAlpha;       //Alpha On 상태
    public float OffAlpha;      //Alpha Off 상태

    private float m_fStackTime;
    private float m_fLocalTime;
    /// <summary>
    /// This is a float counter compared with the int count; each switch adds one.
    /// </summary>
    private float m_nLocalCount = 0;

    bool m_bOn = false;

    void Awake()
    {
        mPanel = transform.GetComponent<UIPanel>();
    }

    //@param int _TotalCount    Alpha값 켰다 껐다 해야 하는 횟수
    //@param float _TotalTime   전체 수행 시간
    //@param float _SwitchTime  Alpha값 On Off 당 시간
    //@param float _OnAlpha     AlphaOn 알파값
    //@param float _OffAlpha    AlphaOff 알파값
    public void SetParam(int _TotalCount, float _TotalTime, float _SwitchTime, float _OnAlpha, float _OffAlpha)
    {
        TotalCount = _TotalCount;
        TotalTime = _TotalTime;
        SwitchTime = _SwitchTime;
        OnAlpha = _OnAlpha;
        OffAlpha = _OffAlpha;
    }

    void FixedUpdate()
    {
        m_fStackTime += Time.fixedDeltaTime;
        m_fLocalTime += Time.fixedDeltaTime;
        // Ends on whichever comes first, time or count, and always leaves the panel at OnAlpha.
        if(m_fStackTime >= TotalTime || m_nLocalCount >= TotalCount)
        {
            mPanel.alpha = OnAlpha;
            Destroy(this);
            return;
        }

        if(m_fLocalTime >= SwitchTime)
        {
            m_fLocalTime = 0f;
            // The first switch sets OffAlpha because m_bOn starts false; each counted switch is
            // one half of a blink.
            mPanel.alpha = m_bOn ? OnAlpha : OffAlpha;
            m_bOn = !m_bOn;
            m_nLocalCount++;
        }
    }
}
