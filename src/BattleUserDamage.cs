/*
 * Shows a damage number with a two-stage scale animation and then fades it out. SetUserDamage
 * restores full alpha and starts the first pump. When that pump ends, EndFirstScale adds a
 * CScalePumping2 that pumps with the effect sprite shown. Its end hides the sprite, and its total
 * end fades the object to 0 over 0.5 s before deactivating it.
 */
using UnityEngine;

public class BattleUserDamage : MonoBehaviour 
{
	private const float	c_fEffectEndScale = 1.3f;
	private const int	c_nPumpingCount	= 6;
	private const float	c_fEffectDelay = 0.04f;
	private const float	c_fEffectTotalTime = 1.0f;
	private const float	c_fAlphaTime = 0.5f;

    private Transform m_transform;
	private CScalePumping		ScalePumping = null;
	private UILabel				LabelDamage = null;
	private UISprite    		SprEffect = null;
	
	public BattleUserDamage()
	{
	}
	
	void	Awake()	
	{
        m_transform = transform;
		ScalePumping = m_transform.GetComponent<CScalePumping>();
		LabelDamage = m_transform.Find("LabelDamage").GetComponent<UILabel>();
		SprEffect = m_transform.Find("EffectDamage").GetComponent<UISprite>();
		SprEffect.gameObject.SetActive(false);
	}

	public void SetUserDamage(int nDamage)
	{
		// Alpha is set back to 1 because an earlier fade may have left it lowered.
		this.gameObject.GetComponent<UIPanel>().alpha = 1f;
		LabelDamage.text = nDamage.ToString();
		SprEffect.gameObject.SetActive(false);
		ScalePumping.enabled = true;
		ScalePumping.SetEndAction(EndFirstScale);
	}
	
	private	void	EndFirstScale()
	{
		SprEffect.gameObject.SetActive(true);

        CScalePumping2 ScalePumping2 = (CScalePumping2)this.gameObject.AddComponent("CScalePumping2");

        // Only x and y are set, giving (1.3, 1.3, 0); z is left at 0.
        Vector3 EffectEndScale = (Vector3.right * c_fEffectEndScale) + (Vector3.up * c_fEffectEndScale);
        ScalePumping2.SetScalePumpingParam(Vector3.one, EffectEndScale, Vector3.one);
		ScalePumping2.SetPumpingOption(c_nPumpingCount, c_fEffectDelay, c_fEffectTotalTime, EndPumping2, TotalEndPumping2);
	}
	
	private	void	EndPumping2()
	{
		SprEffect.gameObject.SetActive(false);
	}
	
	private	void	TotalEndPumping2()
	{
		TweenAlpha TwAlpha = TweenAlpha.Begin(this.gameObject, c_fAlphaTime, 0f);
		TwAlpha.from = 1f;
		TwAlpha.to = 0f;
		TwAlpha.onFinished = EndAlpha;
	}
	
	private void EndAlpha(UITweener tween)
	{
		tween.gameObject.SetActive(false);
	}
}
