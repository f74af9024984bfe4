/*
 * Loops a UISprite animation with a pause: after m_fDelay it shows the sprite and restarts the
 * animation, and once the animation stops playing it hides both and waits again.
 */
using UnityEngine;

public class CDelaySpriteAnimation : MonoBehaviour 
{
    public float m_fDelay = 0;
    public UISprite m_Sprite = null;
    public UISpriteAnimation m_SpriteAnim = null;

    private float m_fLocalTime = 0;
    private bool m_bSprPlaying = false;

    /// <summary>
    /// Restarts the wait; a sprite already shown stays visible until the delay runs out and the
    /// animation restarts.
    /// </summary>
    public void Initialize()
    {
        m_fLocalTime = 0;
        m_bSprPlaying = false;
    }

    void FixedUpdate()
    {
        m_fLocalTime += Time.fixedDeltaTime;

        if (m_bSprPlaying == false && m_fLocalTime >= m_fDelay)
        {
            m_bSprPlaying = true;
            m_Sprite.enabled = true;
            m_SpriteAnim.enabled = true;
            m_SpriteAnim.Reset();
        }
        else if (m_bSprPlaying && m_SpriteAnim.isPlaying == false)
        {
            m_fLocalTime = 0;
            m_bSprPlaying = false;
            m_Sprite.enabled = false;
            m_SpriteAnim.enabled = false;
        }
    }
}
