/*
 * Draws one card at full size: the name with its level, the rarity stars, a cost or position icon,
 * the plus count, the frame, and either a background sprite or an animated rare layer. Setting
 * CardInfo redraws the card at once, running Start first if Unity has not yet done so. A separate
 * high-resolution image can be fetched by adding a CDownloadTexture component. While that runs,
 * the caller's button is dimmed with its collider off, and two flags track whether a download is
 * in flight. Close and Clear end that state and restore the button.
 */
using UnityEngine;
using System.Collections;

public class FullSizeCard : MonoBehaviour
{
	public UILabel m_NameLabel;
	public GameObject m_RarityStarObj;
	public UILabel m_CostLabel;
	public UITexture m_ImgTexture;
	public UITexture m_HighImgTexture;
	public UITexture m_FrameTexture;
	public UISprite m_SprBG;
	public UISprite m_CostBarSpr;
	public GameObject m_RareLayerSwfObj;
	public GameObject m_RareLayerSwfPlayerObj;
	public GameObject m_RareLayerSwfManagerObj;
	public UISprite m_PositionSpr;

	public UISpriteAnimation m_IsNewAni;
	public UILabel m_PlusLabel;
	
	public InvenCard CardInfo
	{
		get { return m_CardInfo; }
		set
		{
			m_CardInfo = value;
			RenderCard();
		}
	}

	public bool IsNew
	{
		get { return m_IsNew; }
		set
		{
			// The marker's object and its component are switched together; turning it on calls
			// Reset before enabling the animation.
			m_IsNew = value;
			if (m_IsNewAni != null)
			{
				if (value)
				{
					m_IsNewAni.gameObject.SetActive(true);
					m_IsNewAni.Reset();
					m_IsNewAni.enabled = true;
				}
				else
				{
					m_IsNewAni.gameObject.SetActive(false);
					m_IsNewAni.enabled = false;
				}
			}
		}
	}

	float m_WidthPerStar = 1f;
	InvenCard m_CardInfo;
	bool m_IsNew = false;
	bool m_bStarted = false;
	/// <summary>
	/// Set when a download starts and cleared when it ends; while m_bCompleteDownload is false,
	/// this marks a download in flight, which blocks new requests.
	/// </summary>
	bool m_bStartDownload = false;
	bool m_bCompleteDownload = false;
	/// <summary>
	/// The button dimmed during a download; CompleteDownload and FailDownload use it, so it must be
	/// set before any download starts.
	/// </summary>
	GameObject DisableBtnObject;
	void Start()
	{
		// Guarded so the setup runs only once, whether Unity or RenderCard calls it first.
		if (m_bStarted == true)
			return;
		m_bStarted = true;

		// Half a grid cell, made negative, e.g. a cellWidth of 40 gives -20.
		m_WidthPerStar = m_RarityStarObj.GetComponent<UIGrid>().cellWidth / -2f;
		UISpriteAnimationInstant[] hideStar = m_RarityStarObj.GetComponentsInChildren<UISpriteAnimationInstant>(true);
		for (int i = 0; i < hideStar.Length; ++i)
		{
			// Copies the element into a local so that each callback resets its own animation 0.5
			// seconds after it finishes.
			UISpriteAnimationInstant thisAni = hideStar[i];
			hideStar[i].OnFinished = () => { thisAni.Invoke("Reset", 0.5f); };
		}

		Clear();
	}

	void Clear()
	{
		m_ImgTexture.gameObject.SetActive (false);
		m_NameLabel.text = string.Empty;
		SetRarityStar(0);
		m_CostLabel.text = string.Empty;
		if (m_RareLayerSwfObj != null)
		{
			m_RareLayerSwfObj.SetActive(false);
			m_RareLayerSwfPlayerObj.SetActive(false);
			m_RareLayerSwfManagerObj.SetActive(false);
		}

		m_PlusLabel.text = string.Empty;

		if (m_HighImgTexture != null)
		{
			CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture> ();
			if (Compo != null)
				DestroyImmediate (Compo);
			// A download still in flight is ended through FailDownload so that the dimmed button
			// comes back.
			if (m_bStartDownload == true && m_bCompleteDownload == false)
				FailDownload();
		}
	}

	void SetRarityStar(int rarity)
	{
		Transform t = m_RarityStarObj.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			// Child names must parse as integers, and int.Parse throws on any other name; a child
			// shows when its number is below rarity, e.g. rarity 3 shows 0, 1 and 2.
			bool isActive = int.Parse(child.name) < rarity;
			child.gameObject.SetActive(isActive);
			if (isActive)
			{
				child.Find("Eff").GetComponent<UISpriteAnimationInstant>().Reset();
			}
		}
		
		if (rarity > 0)
		{
			Vector3 localPos = t.localPosition;
			// Shifts the row left by half a cell for each star after the first, e.g. -20 * (3 - 1)
			// = -40; rarity 0 keeps the old position.
			localPos.x = m_WidthPerStar * (rarity - 1);
			t.localPosition = localPos;
		}
	}

	void RenderCard()
	{
		if (CardInfo == null)
		{
			Clear();
			return;
		}
		
		if (m_bStarted == false)
			Start();
		
		// Manager cards show a position icon instead of a cost, and use the manager variants of
		// the frame and background.
		bool isManager = CardInfo.CharInfo.Ch_Position.IsManager();
		if (isManager)
		{
			m_CostLabel.text = string.Empty;
			m_CostBarSpr.gameObject.SetActive(false);
			m_PositionSpr.gameObject.SetActive(true);
			m_PositionSpr.spriteName = Singleton<ResourceManager>.Instance.GetChElementPositionSprName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Position, isManager);
		}
		else
		{
			m_CostLabel.text = CardInfo.CharInfo.Ch_Cost.ToString();
			m_CostBarSpr.gameObject.SetActive(true);
			m_PositionSpr.gameObject.SetActive(false);
		}
		
		m_ImgTexture.gameObject.SetActive(true);
		// Active but not drawn while the card image is requested from the asset bundle manager.
		m_ImgTexture.enabled = false;
		Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardInfo.ID);
		string texFileName = Singleton<ResourceManager>.Instance.GetCardImageCSName(character);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_ImgTexture.gameObject, texFileName, typeof(UITexture), false);
		
		// The level text inside the colour tag, followed by the name, both looked up as text ids.
		m_NameLabel.text = string.Format("[FEF26D][{0}][-] {1}",
		                                  string.Format(DBManager.Instance.GetText("ui_ch_level"), CardInfo.Lv),
		                                  DBManager.Instance.GetText(CardInfo.CharInfo.Ch_Name_ID_Symbol));
		
		SetRarityStar(CardInfo.CharInfo.Ch_Value);
		int TotalPlusCnt = CardInfo.TotalPlusCnt;
		m_PlusLabel.text = TotalPlusCnt > 0 ? string.Format("+{0}", CardInfo.TotalPlusCnt) : string.Empty;
		
		m_FrameTexture.mainTexture = Singleton<ResourceManager>.Instance.LoadCharCardFrameImg(CardInfo.CharInfo.Ch_Element, isManager);  
		// Rarity 5 and above, the same value as Global.SWF_PLAYING_MIN_RARITY, swaps the
		// background sprite for the animated rare layer when this card has one.
		if (m_RareLayerSwfObj != null && CardInfo.CharInfo.Ch_Value >= 5)
		{
			m_RareLayerSwfObj.SetActive(true);
			m_SprBG.gameObject.SetActive(false);
			
			m_RareLayerSwfPlayerObj.SetActive(!isManager);
			m_RareLayerSwfManagerObj.SetActive(isManager);

			if (isManager == false)
			{
				MovieClipBehaviour movieClip = m_RareLayerSwfPlayerObj.transform.FindChild("Bg").GetComponent<MovieClipBehaviour>();
				// The player layer's background clip stops at the frame numbered by the element
				// value.
				movieClip.movieClip.gotoAndStop((int)CardInfo.CharInfo.Ch_Element);
			}
		}
		else
		{
			if (m_RareLayerSwfObj != null)
			{
				m_RareLayerSwfObj.SetActive(false);
				m_RareLayerSwfPlayerObj.SetActive(false);
				m_RareLayerSwfManagerObj.SetActive(false);
			}

			m_SprBG.gameObject.SetActive(true);
			m_SprBG.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Value, isManager);
		}
	}
	public void Close()
	{
		// Nothing to close on a card without a high-resolution texture.
		if (m_HighImgTexture == null)
			return;
		// Shows the normal image again now, and defers cleanup of the high-resolution one by one
		// frame.
		m_ImgTexture.enabled = true;
		StartCoroutine(ClearDownloadCompo());
	}
	IEnumerator ClearDownloadCompo()
	{
		yield return null;
		m_HighImgTexture.enabled = false;
		CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();
		if (Compo != null)
			DestroyImmediate(Compo);
		if (m_bStartDownload == true && m_bCompleteDownload == false)
			FailDownload();
		m_HighImgTexture.material = null;
		m_HighImgTexture.mainTexture = null;
	}
	public void StartTextureDownLoad(GameObject _DisableBtnObject)
	{
		if (m_HighImgTexture == null)
			return;

		// Ignores the call while a download is in flight.
		if (m_bStartDownload == true &&
			m_bCompleteDownload == false)
			return;
		DisableBtnObject = _DisableBtnObject;
		DisableBtnObject.GetComponent<BoxCollider>().enabled = false;
		DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 0.2f;

		m_HighImgTexture.gameObject.SetActive(true);

		Character CharacterData = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardInfo.ID);
		string TexFileName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CharacterData);
		CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();
		// If the same file is already attached, shows it if a texture has arrived, restores the
		// button and starts no new download.
		if (Compo != null &&
			Compo.FileName == TexFileName)
		{
			if (m_HighImgTexture.mainTexture != null)
			{
				m_HighImgTexture.enabled = true;
			}
			DisableBtnObject.GetComponent<BoxCollider>().enabled = true;
			DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 1f;
			return;
		}
		if (Compo != null)
			DestroyImmediate(Compo);

		m_bStartDownload = true;
		m_bCompleteDownload = false;
		m_HighImgTexture.enabled = false;

		// Adds the component by its type name; it reports back through CompleteDownload or
		// FailDownload.
		CDownloadTexture AddCompo = (CDownloadTexture)m_HighImgTexture.gameObject.AddComponent("CDownloadTexture");
		AddCompo.SetDownLoad(TexFileName, CompleteDownload, FailDownload);
	}
	void CompleteDownload()
	{
		m_HighImgTexture.enabled = true;
		m_bStartDownload = false;
		// Both flags end in the finished state, whether the download succeeded or failed.
		m_bCompleteDownload = true;
		DisableBtnObject.GetComponent<BoxCollider>().enabled = true;
		DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 1f;
		// Hides the normal image one frame later, so both images stay enabled for that frame.
		StartCoroutine(DisableImgTexture());
	}
	void FailDownload()
	{
		// Marks the download finished even on failure, and leaves the high-resolution texture
		// disabled.
		m_bStartDownload = false;
		m_bCompleteDownload = true;
		DisableBtnObject.GetComponent<BoxCollider>().enabled = true;
		DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 1f;
	}
	IEnumerator DisableImgTexture()
	{
		yield return null;
		m_ImgTexture.enabled = false;
	}

	/// <summary>
	/// Works like StartTextureDownLoad but always downloads again, even when the same file is
	/// attached, and starts one frame later.
	/// </summary>
	public void UpdateNewTextureDownLoad(GameObject _DisableBtnObject)
	{
		if (m_HighImgTexture == null)
			return;
		
		if (m_bStartDownload == true &&
		    m_bCompleteDownload == false)
			return;
		DisableBtnObject = _DisableBtnObject;
		DisableBtnObject.GetComponent<BoxCollider>().enabled = false;
		DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 0.2f;
		
		StartCoroutine(UpdateNewTextureDownLoadCoroutine());
	}
	IEnumerator UpdateNewTextureDownLoadCoroutine()
	{
		yield return null;
		
		m_HighImgTexture.gameObject.SetActive(true);
		
		Character CharacterData = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardInfo.ID);
		string TexFileName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CharacterData);
		
		CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();
		if (Compo != null)
			DestroyImmediate(Compo);
		
		m_bStartDownload = true;
		m_bCompleteDownload = false;
		m_HighImgTexture.enabled = false;
		
		CDownloadTexture AddCompo = (CDownloadTexture)m_HighImgTexture.gameObject.AddComponent("CDownloadTexture");
		AddCompo.SetDownLoad(TexFileName, CompleteDownload, FailDownload);
	}
}
