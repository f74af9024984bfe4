/*
 * Shows one contributor row of the all-star reward list: a nickname, a hidden card thumbnail with
 * its level, and a gold or silver box picked from the card's character value. SetData fills the
 * row or hides it. StartShowBox later hides both boxes, reveals the card and plays a flash that
 * fades in and then chains into a fade-out.
 */
using UnityEngine;

public class AllStarRankInfoBehaviour : MonoBehaviour {
	public UILabel				m_NameLabel		= null;
	public GameObject			m_BoxObj		= null;


	public AllStarRankInfoBehaviour() {}

	public string NickName
	{
		private set 
		{
			this.m_NameLabel.text = value;
		}
		get
		{
			// A hidden row reads as null even if its label still holds a name from an earlier
			// SetData.
			return (this.gameObject.activeSelf) ? this.m_NameLabel.text : null;
		}
	}

	public int UserHandle { private set; get; }

	public void SetData(string nickName, int userHandle, InvenCard card = null)
	{
		// The card parameter defaults to null, so calling without a card hides the row just like a
		// null nickname.
		if (nickName == null || card == null)
		{
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);
		this.NickName = nickName;
		this.UserHandle = userHandle;

		GameObject cardObj = this.m_BoxObj.transform.Find("Card").gameObject;
		UISprite cardImg = cardObj.transform.Find("Img").GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(cardImg, card.CharInfo, true);
		cardObj.transform.Find("LvLabel").GetComponent<UILabel>().text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), card.Lv);
		// The card stays hidden until StartShowBox switches it on; until then only the coloured
		// box shows.
		cardObj.SetActive(false);

		eGOALBOX eBoxColor = BattlePlayManager.GetGoalBox(card.CharInfo.Ch_Value);
		if (eBoxColor == eGOALBOX.GOLD)
		{
			this.m_BoxObj.transform.Find("BoxGold").gameObject.SetActive(true);
			this.m_BoxObj.transform.Find("BoxSilver").gameObject.SetActive(false);
		}
		else
		{
			this.m_BoxObj.transform.Find("BoxGold").gameObject.SetActive(false);
			this.m_BoxObj.transform.Find("BoxSilver").gameObject.SetActive(true);
		}
	}

	public bool StartShowBox()
	{
		if (this.gameObject.activeSelf)
		{
			this.m_BoxObj.transform.Find("Card").gameObject.SetActive(true);

			this.m_BoxObj.transform.Find("BoxGold").gameObject.SetActive(false);
			this.m_BoxObj.transform.Find("BoxSilver").gameObject.SetActive(false);
			GameObject flashObj = this.m_BoxObj.transform.Find("BoxFlash").gameObject;
			flashObj.SetActive(true);

			flashObj.GetComponent<CFadeInOut>().PlayFadeIn();
			// EndFadeIn receives the finished tween and starts the fade-out on the same flash
			// object, so the flash appears and then disappears.
			flashObj.GetComponent<CFadeInOut>().FadeIn.onFinished = this.EndFadeIn;

			return true;
		}

		// False tells the caller nothing was revealed, so it can skip its per-row delay.
		return false;
	}

	private void EndFadeIn(UITweener Tween)
	{
		Tween.GetComponent<CFadeInOut>().PlayFadeOut();
	}
}
