/*
 * Moves a UIPanel's clip range linearly from its current value to a target over TotalMoveTime,
 * using frame time in Update. It then snaps to the target and disables itself.
 */
using UnityEngine;

public class CPanelClippingMove : MonoBehaviour 
{
    public UIPanel m_ClipPanel;

    private Vector4 m_vecFrom;
    private Vector4 m_vecTo;
    private float m_fLocalTime = 0f;

    public float TotalMoveTime = 0f;

    void OnEnable()
    {
        m_fLocalTime = 0f;
        m_vecFrom = m_ClipPanel.clipRange;
    }

    public void SetPosition(Vector4 ToClipRange)
    {
        m_vecFrom = m_ClipPanel.clipRange;
        m_vecTo = ToClipRange;
    }

    void Update()
    {
        m_fLocalTime += Time.deltaTime;

        if (m_fLocalTime >= TotalMoveTime)
        {
            m_ClipPanel.clipRange = m_vecTo;
            enabled = false;
            return;
        }

        // Example: moving x from 0 to 100 over 2s gives 25 at 0.5s.
        Vector4 MoveValue = m_vecFrom + ( ( m_vecTo - m_vecFrom ) * m_fLocalTime * ( 1f / TotalMoveTime) );
        m_ClipPanel.clipRange = MoveValue;
    }
}
