/*
 * Fills a card detail popup from a Card: the star sprite and its width follow the character's
 * Ch_Value, and the labels show the current and maximum level. popupClose hides the popup and
 * shows MainView's main panel and top navigation again.
 */
using UnityEngine;

public class CardViewPopup : MonoBehaviour
{
	public GameObject cardImageCtrl;
	public GameObject cardLevelStar;
	public GameObject cardLevelText;
	public GameObject cardGender;
	public GameObject cardPosition;
	public GameObject cardAttribut;
	public GameObject cardExpBar;
	public GameObject cardCurLevel;
	public GameObject cardMaxLevel;
	public GameObject cardSpdValue;
	public GameObject cardSkill_1;
	public GameObject cardSkill_2;
	public GameObject cardSkill_3;
	public GameObject cardSkill_4;
	public GameObject cardTextAge;
	public GameObject cardTextGroup;
	public GameObject cardTextContents;
	public GameObject scrollGrid;
	private Card pCard;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void popupClose()
	{
		gameObject.SetActive(false);
		MainView.instance.mainPanel.SetActive(true);
		MainView.instance.topNavigation.SetActive(true);
	}

	public void setCard(Card card)
	{
		pCard = card;
		UISprite cLevelStar = cardLevelStar.GetComponentInChildren<UISprite>();
		cLevelStar.spriteName = "CV_starL" + pCard.data.CharInfo.Ch_Value;
		// Width per Ch_Value index, with entries for values 0 to 7. Example: Ch_Value 3 selects
		// sprite CV_starL3 at width 109.
		float[] sizeLevelStar = {1f,49f,79f,109f,139f,169f,1f,1f};
		cLevelStar.transform.localScale = new Vector3(sizeLevelStar[pCard.data.CharInfo.Ch_Value],47f,1f);

		cardExpBar.GetComponent<UISlider>().sliderValue = 1;
		cardCurLevel.GetComponent<UILabel>().text = "" + pCard.data.Lv;
		cardMaxLevel.GetComponent<UILabel>().text = "/" + pCard.data.CharInfo.Ch_MaxLv;
	}
}
