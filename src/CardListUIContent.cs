/*
 * Draws one recycled card slot in a card list: thumbnail, a caption chosen by sort category, plus
 * count, selection number, deployed and new marks, cost shortfall and remaining specialize points.
 * Render binds the slot to a card and copies that card's CardListUIContentData onto it. It then
 * links the data back through TargetContent so later data changes reach this slot. IsUsed,
 * SelectNum and CalcCost feed each other: a nonzero selection or a cost shortfall dims the slot,
 * and clearing IsUsed drops the selection to 0.
 */
using UnityEngine;

public class CardListUIContent : MonoBehaviour {
	public UISprite m_ImgSpr;
	public UILabel m_TextLabel;
	public GameObject m_SelectNumObj;
    public GameObject m_FavoriteIconObj;
	public GameObject m_DeployLabelObj;
    public UILabel m_PlusCntLabel;
	public GameObject m_CostOverObj;
	
	public GameObject m_IsNewObj;
    public GameObject m_NoticeSpecializePointObj;

    private bool m_IsOnCardListUI = false; // MonoBehaviour Property에 기재할 경우 prefab에 등록되므로 주의 할 것
    public bool IsOnCardListUI
    {
        get { return m_IsOnCardListUI; }
        set { m_IsOnCardListUI = value; }
    }

    private InvenCard m_CardInfo;
    /// <summary>
    /// A null card also clears the caption, plus count, deployed, used, new and cost-over marks,
    /// and either way the selection returns to 0. A non-null card does not reset IsUsed or
    /// IsDeployed directly, so Render sets them afterwards.
    /// </summary>
    public virtual InvenCard CardInfo {
		get { return m_CardInfo; }
		set {
            m_CardInfo = value;
			m_ImgSpr.gameObject.SetActive(m_CardInfo != null);

			if (m_CardInfo != null) {
                Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_ImgSpr, m_CardInfo.CharInfo, true);
                PrintPlusCnt(m_CardInfo.TotalPlusCnt);
            } else {
                PrintText(string.Empty);
				PrintPlusCnt(0);
				IsDeployed = false;
                IsUsed = false;    
				IsNew = false;
                UncheckCost();
            }
            SelectNum = 0;

            PrintRemainSpecializePoint();
            RefreshFavoriteIcon();
		}
	}

    public void Clear()
    {
        CardInfo = null;
    }

	private bool m_IsUsed = false;
	/// <summary>
	/// Only a change takes effect, and used slots fade to 0.3 alpha. This setter and SelectNum each
	/// store their field before calling the other, so the second call sees no change and stops
	/// instead of recursing.
	/// </summary>
	public virtual bool IsUsed {
		get { return m_IsUsed; }
		set {
			if (m_IsUsed != value) {
				m_IsUsed = value;
                ImgAlpha = (value) ? 0.3f : 1f;
                if (!value) {
					SelectNum = 0;
				}
			}
		}
	}

    /// <summary>
    /// Fades the stars by the same amount when a RarityStarsHelper with stars is attached; the
    /// getter reads only the thumbnail.
    /// </summary>
    protected float ImgAlpha
    {
        set
        {
            m_ImgSpr.alpha = value;

            RarityStarsHelper rarityStarsHelper = GetComponent<RarityStarsHelper>();
            if (rarityStarsHelper != null && rarityStarsHelper.Stars != null)
            {
                rarityStarsHelper.Stars.Alpha = value;
            }
        }
        get
        {
            return m_ImgSpr.alpha;
        }
    }

	protected int m_SelectNum = 0;
	public virtual int SelectNum {
		get { return m_SelectNum; }
		set {
			if (m_SelectNum != value) {
				m_SelectNum = value;
				if(m_SelectNumObj != null) {
					// The selection drives IsUsed only when a badge object is wired: 0 to 2 marks
					// the slot used and shows "2", while 2 to 0 clears it and hides the badge.
					IsUsed = value != 0;
					m_SelectNumObj.SetActive(IsUsed);
					if (m_SelectNumObj.activeSelf) {
						m_SelectNumObj.transform.Find("Label").GetComponent<UILabel>().text = value.ToString();
                    }
				}
			}
		}
	}

	private bool m_IsDeployed = false;
	public bool IsDeployed {
		get { return m_IsDeployed; }
		set {
			if (m_IsDeployed != value) {
				m_IsDeployed = value;
				if (m_DeployLabelObj != null) {
					m_DeployLabelObj.SetActive(value);
					if(value) {
						m_DeployLabelObj.GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_use");
                    }
				}
			}
		}
	}

	private bool m_IsNew = false;
	public bool IsNew {
		get { return m_IsNew; }
		set {
			m_IsNew = value;
			if ( m_IsNewObj == null ) {
				return;				
			}

			if (value) {
				m_IsNewObj.SetActive( true);
			} else {
				m_IsNewObj.SetActive( false);
            }
		}
	}
	
	public void CalcCost(int remainCost) {
		if (m_CardInfo == null || m_CostOverObj == null) {
			return;
		}

		// Deployed cards never show a shortfall, and IsUsed is left as it is.
		if (IsDeployed) {
			m_CostOverObj.SetActive(false);
			return;
		}

		// Enough cost left clears IsUsed only for unselected slots, so a selection keeps its
		// dimming. Example: cost 8 with remainCost 5 shows 3 and marks the slot used.
		if (remainCost >= m_CardInfo.CharInfo.Ch_Cost) {
			m_CostOverObj.SetActive( false);
            if (SelectNum == 0) {
                IsUsed = false;
            }
        } else {
			m_CostOverObj.SetActive( true);
			m_CostOverObj.transform.Find("ValueLabel").GetComponent<UILabel>().text = (m_CardInfo.CharInfo.Ch_Cost-remainCost).ToString();
			
			IsUsed = true;
		}
	}
	
	public void UncheckCost() {
		if ( m_CostOverObj != null && m_CostOverObj.activeSelf ) {
			m_CostOverObj.SetActive(false);
		}
	}

	public void PrintCategory(CardListUI.eSortCategory category) {
		string text = string.Empty;
		if (CardInfo != null) {
			// Five categories show the formatted level, and the stats and cost show raw values;
			// any other category, or no card, leaves the caption empty.
			switch (category) {
			case CardListUI.eSortCategory.FAVORITE: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv); break;
			case CardListUI.eSortCategory.GET: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv); break;
			case CardListUI.eSortCategory.ELEMENT: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv); break;
			case CardListUI.eSortCategory.LV: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv); break;
			case CardListUI.eSortCategory.RARITY: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv); break;
			case CardListUI.eSortCategory.POW: text = CardInfo.POW.ToString(); break;
			case CardListUI.eSortCategory.TEC: text = CardInfo.TEC.ToString(); break;
			case CardListUI.eSortCategory.PHY: text = CardInfo.PHY.ToString(); break;
			case CardListUI.eSortCategory.SPD: text = CardInfo.SPD.ToString(); break;
			case CardListUI.eSortCategory.COST: text = CardInfo.CharInfo.Ch_Cost.ToString(); break;
			}
		}
		PrintText(text);
	}

	public virtual void PrintText(string txt) {
		m_TextLabel.text = txt;
	}

    private void PrintPlusCnt(int cnt)
    {
        if (m_PlusCntLabel != null)
        {
            // Positive counts show as "+N", e.g. 2 gives "+2"; zero or below clears the label.
            m_PlusCntLabel.text = (cnt <= 0) ? string.Empty : string.Format("+{0}", cnt);
        }
    }

    public void PrintRemainSpecializePoint()
    {
        if (m_NoticeSpecializePointObj != null)
        {
            // The badge needs a card with a non-zero handle that is not a manager, a slot flagged
            // IsOnCardListUI, and more than 0 remaining points.
            if ((CardInfo == null) || !IsOnCardListUI || 0L == CardInfo.Handle || eChPositionExt.IsManager(CardInfo.CharInfo.Ch_Position))
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(false);
            }
            else
            {
                int remainSpecializePoint = CardInfo.CurRemainSpecializePoint;

                if (remainSpecializePoint > 0)
                {
                    m_NoticeSpecializePointObj.gameObject.SetActive(true);
                    m_NoticeSpecializePointObj.transform.Find("Label").GetComponent<UILabel>().text = remainSpecializePoint.ToString();
                }
                else
                {
                    m_NoticeSpecializePointObj.gameObject.SetActive(false);
                }
            }
        }

    }

    public void RefreshFavoriteIcon()
    {
        if (m_FavoriteIconObj != null)
        {
            m_FavoriteIconObj.SetActive((CardInfo != null) && (0 != CardInfo.Favorite));
        }
    }

    public void Render(InvenCard card)
    {
        // Render data에 의해 현재 content에 그려진건지 확인
        if (CardInfo != null && CardInfo.CardListRenderData.TargetContent == this)
        {
            CardInfo.CardListRenderData.TargetContent = null;
        }

        gameObject.SetActive(card != null);

        CardInfo = card;
        if (card == null)
        {
            return;
        }

        card.CardListRenderData.TargetContent = this;
        CardListUIContentData data = card.CardListRenderData;

        // IsUsed is cleared first because assigning CardInfo does not reset it. SelectNum and
        // IsDeployed go before CalcCost, since CalcCost reads both.
        IsUsed = false;
        SelectNum = data.SelectNum;

        IsDeployed = data.IsDeployed;
        if (data.RemainCost == null)
        {
            UncheckCost();
        }
        else
        {
            CalcCost(data.RemainCost.Value);
        }

        PrintCategory(data.PrintCategory);
        // The stored IsUsed can add dimming, but it cannot remove dimming set by selection or
        // cost.
        if (!IsUsed)
        {
            IsUsed = data.IsUsed;
        }

        IsNew = card.IsNew;
    }
}
