/*
 * Blinks a label's alpha: every m_TickTime seconds of fixed time it switches between m_AlphaValue
 * and the alpha the label had in Awake, with no end.
 */
using UnityEngine;

public class CLabelColorAlphaFlash : MonoBehaviour 
{
    public UILabel m_LabelAlpha;

    public float m_AlphaValue = 0;
    public float m_TickTime = 0f;

    private float m_OriginAlpha;

    private float m_fLocalTime = 0f;
    private bool m_bFlag = false;

    void Awake()
    {
        m_OriginAlpha = m_LabelAlpha.alpha;
    }

    void FixedUpdate()
    {
        m_fLocalTime += Time.fixedDeltaTime;

        if( m_fLocalTime >= m_TickTime )
        {
            m_fLocalTime = 0f;
            // The flag starts false, so the first switch applies m_AlphaValue.
            m_bFlag = !m_bFlag;

            if( m_bFlag )
            {
                m_LabelAlpha.alpha = m_AlphaValue;
            }
            else
            {
                m_LabelAlpha.alpha = m_OriginAlpha;
            }
        }
    }
}
