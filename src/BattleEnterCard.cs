/*
 * Shows a character card entering battle. Awake caches the frame, background, texture and element
 * children found by name under this object, so SetCardInfo must run after Awake. SetCardInfo then
 * fills those children from the card's character data. Every sprite choice uses only the
 * character's first element.
 */
using UnityEngine;

//! 전투시 등장 카드 정보
public class BattleEnterCard : MonoBehaviour
{
	//! 객체
	private Transform m_transform;			//!< Transform
	private Transform m_Elements;			//!< 속성

	//! 정보
	private User m_Owner;					//!< 주인
	private UISprite m_SprFrame;			//!< 틀스프라이트
	private UISprite m_SprBack;				//!< 뒤배경 스프라이트
	private UITexture m_TexCard;			//!< 카드 텍스쳐

	private void Awake()
	{
		m_transform = transform;

		// 객체
		m_Elements = m_transform.Find("Elements");
		m_SprFrame = m_transform.Find("Frame").GetComponent<UISprite>();
		m_SprBack = m_transform.Find("ImgBack").GetComponent<UISprite>();
		m_TexCard = m_transform.Find("ImgTexture").GetComponent<UITexture>();
	}

	//! 카드 정보 셋팅
	public void SetCardInfo(Card CardInfo, User UserInfo)
	{
		m_Owner = UserInfo;

		// 속성 프레임
		string SprFrame = CardPanelManager.Instance.GetCardFrameSprName(CardInfo.data.CharInfo.Ch_Elements[0]);
		m_SprFrame.spriteName = SprFrame;

		// 속성 뒤배경
		string SprBack = CardPanelManager.Instance.GetCardBackSprName(CardInfo.data.CharInfo.Ch_Elements[0]);
		// A Ch_Value of 5 or more uses the background name with "2" appended, and anything lower
		// uses "1"; for example, a value of 4 gives the "1" variant.
		if (CardInfo.data.CharInfo.Ch_Value >= 5)
			m_SprBack.spriteName = SprBack + "2";
		else
			m_SprBack.spriteName = SprBack + "1";

		// 카드 이미지
		string CharImgCSName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data.CharInfo);
		// The card image is loaded into the UITexture through the asset bundle manager instead of
		// being assigned here.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexCard.gameObject, CharImgCSName, typeof(UITexture), false);

		// 속성
		GameObject ElementIcon = m_Elements.Find("Element0").Find("Icon").gameObject;
		ElementIcon.GetComponent<UISprite>().spriteName = CardPanelManager.Instance.GetBattleElementIcon(CardInfo.data.CharInfo.Ch_Elements[0]);
	}
}
