/*
 * Shows an element icon that blinks between its base sprite and its "_s" variant after SetElement,
 * then settles on the base sprite.
 */
using UnityEngine;

using static Util;

public class CBattleElementSmall : MonoBehaviour
{
    private const float c_fTickTime = 0.08f;
    private const int c_nMaxTick = 10;

    private bool bEnable = false;
    private bool bSwitch = false;
    private float m_fTickTime = 0f;
    private int m_nTickCount = 0;
    private string m_strIcon = string.Empty;

    private UISprite SprIcon;

    void Awake()
    {
        SprIcon = transform.Find("Icon").GetComponent<UISprite>();
        SprIcon.gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        if (!bEnable) return;

        // Blinking stops after c_nMaxTick toggles; at 0.08 s each this is about 0.8 s, counted in
        // fixed-step increments.
        if (bEnable && m_nTickCount >= c_nMaxTick)
            return;

        m_fTickTime += Time.fixedDeltaTime;

        if (m_fTickTime >= c_fTickTime)
        {
            m_fTickTime = 0f;
            bSwitch = !bSwitch;

            m_nTickCount++;

            // Alternates between the base name and the "_s" name on each toggle.
            string strIcon = (bSwitch) ? m_strIcon : m_strIcon + "_s";
            SprIcon.spriteName = strIcon;
        }

        // The final sprite is forced back to the base name whatever the last toggle showed.
        if (m_nTickCount >= c_nMaxTick)
        {
            SprIcon.spriteName = m_strIcon;
            bEnable = false;
            m_fTickTime = 0f;
        }
    }
    public void SetElement(eChElement element)
    {
        SprIcon.gameObject.SetActive(true);

        m_strIcon = CardPanelManager.Instance.GetBattleElement(element);
        SprIcon.spriteName = m_strIcon;
        bEnable = true;
        m_fTickTime = 0f;
    }
}
