/*
 * Plays a sprite animation once. When it finishes, it hides the animation's object, shows the
 * effect sprite and runs the action set by SetAction.
 */
using UnityEngine;

public class CSprAnimInstantEffect : MonoBehaviour
{
    public UISpriteAnimationInstant SprAnimInstant;
    public UISprite SprEffect;

    public Transform m_TransScale;

    System.Action m_ActionEffect;

    public void SetAction(System.Action ActionEffect)
    {
        m_ActionEffect = ActionEffect;
    }

    public void Show()
    {
        SprAnimInstant.Reset();
        // The finish callback is registered again on each Show, after the reset.
        SprAnimInstant.OnFinished = EndSprAnimInstant;
    }

    public void EndSprAnimInstant()
    {
        SprAnimInstant.gameObject.SetActive(false);
        SprEffect.gameObject.SetActive(true);

        if (m_ActionEffect != null)
        {
            m_ActionEffect();
        }
    }

}
