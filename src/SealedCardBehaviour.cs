/*
 * Reveals a card with a cover fade. SetData loads the card into the content and hides the content,
 * stars and cover, showing only a back sprite chosen by rarity. StartFaceUp hides the back,
 * restarts the cover's TweenAlpha and shows the content. When the tween ends, OnFinishedCoverTw
 * hides the cover and runs the stored callback. Play passes PlayNew as that callback, so the new
 * badge animates after the cover.
 */
using UnityEngine;

public class SealedCardBehaviour : MonoBehaviour
{
	public CardListUIContent m_CardContent;
	public UITexture m_CoverTexture;
	public UISprite m_Back;
	
	/// <summary>
	/// These properties forward to the cover's TweenAlpha, so that component must be present on the
	/// cover.
	/// </summary>
	public float CoverDelay { 
		get { return m_CoverTexture.GetComponent<TweenAlpha>().delay; } 
		set { m_CoverTexture.GetComponent<TweenAlpha>().delay = value; }}
	public float CoverDuration { 
		get { return m_CoverTexture.GetComponent<TweenAlpha>().duration; } 
		set { m_CoverTexture.GetComponent<TweenAlpha>().duration = value; }}
	private System.Action OnFinishedCoverTwFunc{ get; set;}
	
	#region Unity Event
	void Awake()
	{
		// The finish handler is wired once here, while the callback it runs is replaced on each
		// StartFaceUp.
		m_CoverTexture.GetComponent<TweenAlpha>().onFinished = this.OnFinishedCoverTw;
	}
	
	#endregion
	
	#region About UI Event
	void OnFinishedCoverTw(UITweener tween)
	{
		// 연출중인 효과 끄기
		tween.gameObject.SetActive(false);
		
		// 끝났으면 등록한 함수 실행.
		if(OnFinishedCoverTwFunc != null){
			OnFinishedCoverTwFunc();
		}
	}
	
	#endregion 
	
	#region Public Method
	public void SetData(InvenCard card, bool isNew)
	{
		m_CardContent.CardInfo = card;
		m_CardContent.IsNew = isNew;
		
		RarityStarsHelper	StarsHelper = m_CardContent.GetComponent<RarityStarsHelper>();
		// Stars are hidden by disabling the helper when it has no Stars object, or by hiding Stars
		// otherwise; StartFaceUp reverses the same branch.
		if (StarsHelper.Stars == null)
		{
			StarsHelper.enabled = false;
		}
		else
		{
			StarsHelper.Stars.gameObject.SetActive( false );
		}
		
		m_CardContent.PrintText(string.Empty);
		m_CardContent.gameObject.SetActive(false);
		
		// 이펙트
		m_CoverTexture.mainTexture = m_CardContent.m_ImgSpr.atlas.alphaMap;
		m_CoverTexture.uvRect = m_CardContent.m_ImgSpr.outerUV;
		m_CoverTexture.gameObject.SetActive(false);

		// The back is chosen from Ch_Value through GetBoxBackSprName; values outside 1–8 give a
		// null sprite name.
		m_Back.spriteName = ResourceManager.Instance.GetBoxBackSprName(card.CharInfo.Ch_Value);
		m_Back.gameObject.SetActive(true);
	}
	
	public void StartFaceUp(bool bStopNew = false, System.Action onFinishedCoverTwFunc = null)
	{
		this.m_Back.gameObject.SetActive(false);
		
		this.m_CoverTexture.gameObject.SetActive(true);
		this.OnFinishedCoverTwFunc = onFinishedCoverTwFunc;
		
		TweenAlpha tween = m_CoverTexture.GetComponent<TweenAlpha>();
		// Play followed by Reset restarts the fade from its start on every reveal.
		tween.Play(true);
		tween.Reset();

		CSoundManager.Instance.PlaySound ("snd_card_acquire_part2");
		
		m_CardContent.gameObject.SetActive(true);
		
		// With bStopNew set, the badge is frozen at full opacity and its tween is disabled.
		if (bStopNew == true)
		{
			if ( m_CardContent.m_IsNewObj != null )
			{
				TweenAlpha tween_IsNew = m_CardContent.m_IsNewObj.GetComponent<TweenAlpha>();
				tween_IsNew.alpha = 1f;
				tween_IsNew.enabled = false;
			}
		}
		
		RarityStarsHelper	StarsHelper = m_CardContent.GetComponent<RarityStarsHelper>();
		
		if (StarsHelper.Stars == null)
		{
			StarsHelper.enabled = true;
		}
		else
		{
			StarsHelper.Stars.gameObject.SetActive( true );
		}
	}
	
	/// <summary>
	/// 카드를 뒤집고, 덮개 연출이 끝나면 is New 애니메이션을 재생한다.
	/// </summary>
	public void Play()
	{
		StartFaceUp(false, PlayNew);
	}

	/// <summary>
	/// is New에 대한 애니메이션을 재생한다.
	/// </summary>
	public void PlayNew()
	{
		// Only cards marked new that have a badge object animate.
		if( m_CardContent.IsNew == true )
		{
			if ( m_CardContent.m_IsNewObj != null )
			{
				TweenAlpha newTween = m_CardContent.m_IsNewObj.GetComponent<TweenAlpha>();
				newTween.Play(true);
				newTween.Reset();
			}
		}
	}
	#endregion
}
