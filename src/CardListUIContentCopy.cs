/*
 * Shows a card list cell that mirrors an inventory card and adds limit-break, experience,
 * trade-animation and bonus-rate overlays on top of the base cell. Copy assigns the card through
 * the CardInfo setter, which clears the overlays, and can then restore the selection count from
 * the card's render data. SelectNum and Clear write back into that shared render data, so the cell
 * and the card's list entry stay in step. The trade animations loop by scheduling a restart one
 * second after each run finishes, and m_IsTradeOn ends the loop.
 */
using UnityEngine;

public class CardListUIContentCopy : CardListUIContent
{

	public GameObject m_LimitBreakObj;
	public GameObject m_ExpSprObj;

    public UISpriteAnimationInstant m_TradeAni;
	public UISpriteAnimationInstant m_TradeAniTxt;

    public TweenAlphaGroup m_PlusBonusRateEff;

    bool m_IsFictional;
	int m_PlusBonusRate;
	bool m_IsTradeOn;

    /// <summary>
    /// Order matters: the CardInfo setter zeroes the local count, and SelectNum is applied
    /// afterwards so the cell shows the card's stored count; a stored count of 0 is no change and
    /// does nothing.
    /// </summary>
    public void Copy( InvenCard target , bool bCopySelectNum = false )
    {
        CardInfo        = target;

        if( bCopySelectNum == true )
        {
			SelectNum	    = target.CardListRenderData.SelectNum;
		}

	}
	public override InvenCard CardInfo
	{
		set
		{
			// Every assignment, including null, resets text, limit-break, trade, deployed and
			// bonus-rate overlays so no state carries over from the previous card.
			// The count is cleared locally first so the new card's render data keeps its own.
			m_SelectNum         = 0;
			if( m_SelectNumObj != null )
			{
				m_SelectNumObj.SetActive( false );
			}
			base.CardInfo       = value;
			PrintText ( string.Empty );
			IsLimitBreakOn		= false;
			IsTradeOn			= false;
			IsDeployed			= false;
            PlusBonusRate		= 0;


        }
	}	
	void Start( )
	{
		PrintText (  string.Empty );	
	}
	
	/// <summary>
	/// Always reports false and ignores assignments, so this cell never takes on a used state.
	/// </summary>
	public override bool IsUsed
	{
		get
		{
			return false;
		}
		set
		{
		}
	}

    /// <summary>
    /// Acts only when the value changes. Any nonzero count shows the badge with its child Label set
    /// to the number, e.g. 3 shows "3", and 0 hides it. The count is also stored in the card's
    /// render data.
    /// </summary>
    public override int SelectNum
    {
        set
        {
            if( m_SelectNum != value )
            {
                m_SelectNum = value;

                if( m_SelectNumObj != null )
                {
                    m_SelectNumObj.SetActive( value != 0 );
                    if( m_SelectNumObj.activeSelf == true )
                    {
                        m_SelectNumObj.transform.Find( "Label" )
                            .GetComponent<UILabel>().text = value.ToString();
                    }
                }

                if( CardInfo != null )
                {
                    CardInfo.CardListRenderData.SelectNum = value;
                }
            }
        }
    }
	public bool IsFictional
	{
		get
		{
			return m_IsFictional;
		}
		set
		{
			if( m_IsFictional != value )
			{
				m_IsFictional = value;
				// Fictional cards are drawn at 30% alpha; the change check avoids reapplying alpha
				// on repeated assignment.
				ImgAlpha		= (value) ? 0.3f : 1;
			}
		}
	}

    public int PlusBonusRate
    {
        get
        {
            return m_PlusBonusRate;
        }
        set
        {
            m_PlusBonusRate = value;
            
            if( m_PlusBonusRateEff != null )
            {
				// A positive rate shows the effect with its label capped at 100, e.g. 150 reads
				// "100%", though the stored value stays 150; the tween is played and then reset.
				// Zero or a negative rate disables and hides it.
				if (value > 0)
				{
					m_PlusBonusRateEff.gameObject.SetActive(true);
					m_PlusBonusRateEff.GetComponentInChildren<UILabel>().text = string.Format("{0}%", Mathf.Min(value, 100));
					m_PlusBonusRateEff.Play(true);
					m_PlusBonusRateEff.Reset();
				}
				else
				{
					m_PlusBonusRateEff.enabled = false;
					m_PlusBonusRateEff.gameObject.SetActive(false);
				}
            }
        }
    }
	public void Clear(bool bUnselectOrigin = true)
	{
        // With bUnselectOrigin true, the source card's render data is marked unused before the
        // cell releases it; passing false leaves that flag to the caller.
        if( CardInfo != null && bUnselectOrigin == true )
        {
            CardInfo.CardListRenderData.IsUsed = false;
        }
		
        CardInfo                = null;
	}

	public void OnBeforePerfomStart( )
	{
		PrintText( string.Empty );
		IsLimitBreakOn		= false;
		IsTradeOn			= false;
		// Unlike the CardInfo setter, this hides the count badge without clearing m_SelectNum, and
		// it needs m_SelectNumObj to be assigned.
		m_SelectNumObj.SetActive( false );
		
	}

	public override void PrintText( string txt )
	{
		base.PrintText(txt);

		// The experience sprite is hidden only for empty text; non-empty text leaves it as it was,
		// and txt must not be null.
		if (m_ExpSprObj != null && txt.Length == 0)
			m_ExpSprObj.SetActive(false);

	}

	public bool IsLimitBreakOn
	{
		get	
		{	
			// The state lives in the active flag of m_LimitBreakObj, so that object must be
			// assigned.
			return m_LimitBreakObj.activeSelf;
		}
		set
		{
			m_LimitBreakObj.SetActive( value );
		}
	}
	
	public bool IsTradeOn
	{
		get
		{
			return m_IsTradeOn;
		}
		set
		{
			m_IsTradeOn = value;
			
			if( m_TradeAni != null )
			{
				m_TradeAni.gameObject.SetActive( value );

				if( value == true )
				{
					// The finish callback is attached once and then reused; each time the
					// animation ends, it schedules a restart one second later.
					if ( m_TradeAni.OnFinished == null )
					{
						m_TradeAni.OnFinished = () => {
							Invoke("StartTradeEffAni", 1.0f);
						};
					}					

					StartTradeEffAni();
				}
				else
				{
					m_TradeAni.enabled = false;
				}
			}

			if ( m_TradeAniTxt != null )
			{
				m_TradeAniTxt.gameObject.SetActive( value );
				
				if( value == true )
				{
					if ( m_TradeAniTxt.OnFinished == null )
					{
						m_TradeAniTxt.OnFinished = () => {
							Invoke("StartTradeEffAniTxt", 1.0f);
						};
					}					
					
					StartTradeEffAniTxt();
				}
				else
				{
					m_TradeAniTxt.enabled = false;
				}
			}
		}
	}
	
	void StartTradeEffAni()
	{
		// A restart queued by Invoke can fire after trade was switched off, and this guard ends
		// the loop at that point.
		if ( m_IsTradeOn == false )			return ;

		if ( m_TradeAni != null )
		{
			m_TradeAni.Reset( );
		}
	}
	
	void StartTradeEffAniTxt()
	{
		if ( m_IsTradeOn == false )			return ;
		
		if ( m_TradeAniTxt != null )
		{
			m_TradeAniTxt.Reset( );
		}
	}
}
