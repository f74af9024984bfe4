/*
 * Runs a team screen that lays out eleven formation slots on a ground object, fills a scroll grid
 * with thumbnails of the user's cards, and handles dropping cards into slots and choosing an ace.
 * Start builds the slots, positions them by formation type and creates the thumbnails; the first
 * Update then copies card ace flags onto the thumbnails. curStage gates the open and close
 * handlers of the thumbnail panel and is switched by ace-selection mode. The thumbnail list is
 * indexed up to the manager's user card count, and onDoneButton writes ace flags back to the cards
 * and saves.
 */
using UnityEngine;
using System.Collections;

public class MainView : MonoBehaviour
{
	public enum TeamInformationState
	{
		start,
		main,
		cards,
		aceSelect
	}
	public Vector3 oldPos;
	public TeamInformationState curStage;


	public GameObject openButton;
	public GameObject closeButton;
	public GameObject ground;
	public GameObject scrollPanel;
	public GameObject cardThumbnailGrid;
	public GameObject cardThumbnail;
	public GameObject cardSlot;
	public GameObject aceSelectObjs;

	public GameObject cardViewPopup;

	public GameObject mainPanel;
	public GameObject topNavigation;

	public ArrayList cardSlots;
	public ArrayList thumbnailCards;


	/// <summary>
	/// Set in Awake and never cleared.
	/// </summary>
	public static Transform root;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy so other components can reach the live view.
	/// </summary>
	public static MainView instance;
	
	private bool isInit = false;
	
	void Awake()
	{
		root = transform;
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	void Start () {

		CardManager.instance.initTeaminformation();

		curStage = TeamInformationState.main;
		closeButton.SetActive(false);

		initGround();

		setFormation (CardManager.instance.getFormationType ());


		initCards ();
	}

	void Update()
	{
		// Runs setSlotCards exactly once, on the first frame after Start has built the thumbnails.
		if(!isInit)
		{
			setSlotCards();
			isInit = true;
		}
	}
	
	void onMoveCardThumbanilView()
	{
		if(curStage == TeamInformationState.main)
		{
			// Opening moves the scroll panel to x -675.9439 and shifts this view 393 units right,
			// saving the previous position for closing; the stage check stops repeated presses
			// from shifting it further.
			scrollPanel.transform.localPosition = new Vector3(-675.9439f,scrollPanel.transform.localPosition.y,scrollPanel.transform.localPosition.z);
			oldPos = transform.localPosition;
			Vector3 pos = transform.localPosition;
			transform.localPosition = new Vector3 (pos.x += 393, pos.y, pos.z);
			openButton.SetActive(false);
			closeButton.SetActive(true);
			curStage = TeamInformationState.cards;
		}
	}
	
	void onCloseCardThumbanilView()
	{
		if(curStage == TeamInformationState.cards)
		{
			// Restores the position saved on open and returns the scroll panel to x -1675.9438.
			scrollPanel.transform.localPosition = new Vector3(-1675.9438f,scrollPanel.transform.localPosition.y,scrollPanel.transform.localPosition.z);
			transform.localPosition = oldPos;
			curStage = TeamInformationState.main;
			openButton.SetActive(true);
			closeButton.SetActive(false);
		}
	}

	void initGround()
	{
		cardSlots = new ArrayList ();
		
		// Eleven slots, numbered 0 to 10 by name and by slotNumber; setFormation and checkCardSlot
		// hard-code the same count, so all three must change together.
		for(int i =0;i<11;i++)
		{
			GameObject slot = (GameObject)GameObject.Instantiate (cardSlot, new Vector3 (1, 1, 1), Quaternion.identity);
			slot.name = i + "_CardSlot";
			ground.GetComponent<Ground>().AddSlot(slot,i);
			cardSlots.Add(slot);
		}

	}

	void setFormation(FormationType type)
	{
		switch(type)
		{
		case FormationType.X1 :
			// Index i of pos_X and pos_Y places slot i, e.g. slots 0 and 1 sit at (-60, 210) and
			// (60, 210) in the top row, and slot 10 sits alone at (0, -210). Other formation types
			// leave every slot at the origin where AddSlot put it.
			int[] pos_X = {-60,60,-180,-60,60,180,-180,-60,60,180,0};
			int[] pos_Y = {210,210,70,70,70,70,-70,-70,-70,-70,-210};
			for(int i = 0 ; i < 11;i++)
			{
				GameObject obj = (GameObject)(cardSlots[i]);
				obj.transform.localPosition = new Vector3(pos_X[i],pos_Y[i],0);
			}
			break;
		case FormationType.X2 :
			break;
		default :

			break;

		}
	}

	void initCards()
	{
		thumbnailCards = new ArrayList ();
		
		// Thumbnail i holds user card i; later loops index thumbnailCards up to getUserCardCount,
		// so both counts must match.
		for(int i=0;i<CardManager.instance.getUserCardCount(); i++)
		{
			Card card = CardManager.instance.getUserCard(i);
			GameObject thumbnailCard = (GameObject)GameObject.Instantiate (cardThumbnail, new Vector3 (1, 1, 1), Quaternion.identity);
			thumbnailCard.name = i + "_CardThumbnail";
			cardThumbnailGrid.GetComponent<AddCardThumbnail>().AddCard(thumbnailCard,i,card);
			thumbnailCards.Add(thumbnailCard);
		}

		gridSort ();
	}

	void setSlotCards()
	{
		for(int i = 0; i < thumbnailCards.Count;i++)
		{
			GameObject thumbCard = (GameObject)thumbnailCards[i];
			CardThumb cardThumb = thumbCard.GetComponent<CardThumb> ();
			// Only sets the flag for ace cards; thumbnails of other cards keep the flag they
			// already have.
			bool isAce = cardThumb.getCard().isAce;

			if(isAce)
			{
				cardThumb.isAce = true;

			}
		}

	}

	public void gridSort()
	{
		cardThumbnailGrid.GetComponent<UIGrid> ().Reposition ();
	}


	public GameObject checkCardSlot(int cardIndex,Vector3 position)
	{
		// mousePos holds the given world position projected to screen space, which is then
		// compared with each slot's screen-space square.
		Vector3 mousePos = UICamera.mainCamera.WorldToScreenPoint(position);

		for(int i =0;i<11;i++)
		{
			GameObject slot = (GameObject)cardSlots[i];
			Vector3 slotPos = UICamera.mainCamera.WorldToScreenPoint(slot.transform.position);	
			// Each slot is tested as a 104-unit square centred on its screen point, with open
			// bounds; e.g. a slot at (300, 200) accepts x in (248, 352) and y in (148, 252).
			float minusSlotX = slotPos.x - (104/2);
			float minusSlotY = slotPos.y - (104/2);
			CardEmptySlot emptySlot = slot.GetComponent<CardEmptySlot>();
			// Slots that already hold a formation card are skipped. The first free slot under the
			// point that CardManager accepts is hidden and returned; otherwise the result is null.
			if(emptySlot != null && !CardManager.instance.isFormationSetCard(i))
			{
				if(mousePos.x > minusSlotX && mousePos.x < minusSlotX + 104 && mousePos.y > minusSlotY && mousePos.y < minusSlotY + 104 )
				{
					if(CardManager.instance.setFormationCard(i,cardIndex))
					{
						slot.SetActive(false);
						return slot;
					}

				}	
			}

		}

		return null;
	}
	
	public void unSlotCard(Card card, int slotIdx)
	{
		CardManager.instance.unFormationCard (card,slotIdx);
	}

	public void openCardViewPopup(Card card)
	{
		cardViewPopup.SetActive (true);
		cardViewPopup.GetComponent<CardViewPopup> ().setCard (card);
		mainPanel.SetActive (false);
		topNavigation.SetActive (false);
	}

	void onAceSelectButtonClcik()
	{
		curStage = TeamInformationState.aceSelect;
		aceSelectObjs.SetActive (true);
		topNavigation.GetComponent<TopNavigationBar> ().setAceSelectMode ();
		
		// Ace mode raises every ground sprite's depth by 4, and onEndAceSelect lowers it by the
		// same 4, so the two calls must stay paired.
		UISprite[] sprites = ground.GetComponentsInChildren<UISprite> ();
		
		foreach(UISprite sprite in sprites)
		{
			sprite.depth = sprite.depth + 4;
		}

		for(int i = 0; i < CardManager.instance.getUserCardCount();i++)
		{
			GameObject thumbCard = (GameObject)thumbnailCards[i];
			CardThumb cardThumb = thumbCard.GetComponent<CardThumb> ();

			// Only slotted cards get an ace checkbox, and a card already flagged as ace starts
			// checked with its mark shown.
			if(cardThumb.getCard().position == CardPosition.slot)
			{
				cardThumb.setAceCheckActive(true);
				
				if(cardThumb.isAce)
				{
					cardThumb.setAceCheck(true);						
					cardThumb.setAceMarkActive(true);
				}
			}
		}
	}
	
	public void onEndAceSelect()
	{
		curStage = TeamInformationState.main;
		aceSelectObjs.SetActive (false);
		topNavigation.GetComponent<TopNavigationBar> ().setMainMode ();
		
		UISprite[] sprites = ground.GetComponentsInChildren<UISprite> ();
		
		foreach(UISprite sprite in sprites)
		{
			sprite.depth = sprite.depth - 4;
		}

		
		for(int i = 0; i < CardManager.instance.getUserCardCount();i++)
		{
			GameObject thumbCard = (GameObject)thumbnailCards[i];
			CardThumb cardThumb = thumbCard.GetComponent<CardThumb> ();
			
			if(cardThumb.getCard().position == CardPosition.slot)
			{
				cardThumb.setAceCheckActive(false);
				cardThumb.setAceMarkActive(false);

			}
		}

	}
	
	public void setAceCheck(GameObject checkObj)
	{
		// Clears the mark on every slotted card first, so at most one slotted card ends up marked;
		// checkObj is marked only if it is slotted and its box is checked.
		for(int i = 0; i < CardManager.instance.getUserCardCount();i++)
		{
			GameObject thumbCard = (GameObject)thumbnailCards[i];
			CardThumb cardThumb = thumbCard.GetComponent<CardThumb> ();
			if(cardThumb.getCard().position == CardPosition.slot)
			{
				cardThumb.setAceMarkActive(false);
				cardThumb.isAce = false;
			}
		}
		
		CardThumb check = checkObj.GetComponent<CardThumb> ();
		if(check.getCard().position == CardPosition.slot && check.getAceCheck())
		{
			check.setAceMarkActive(true);
			check.isAce = true;
		}
	}

	public void onDoneButton()
	{
		for(int i = 0; i < CardManager.instance.getUserCardCount();i++)
		{
			GameObject thumbCard = (GameObject)thumbnailCards[i];
			CardThumb cardThumb = thumbCard.GetComponent<CardThumb> ();
			// Copies each thumbnail's ace flag onto its card, true or false, before saving.
			if(cardThumb.isAce)
			{
				cardThumb.getCard().isAce = true;
			}
			else
			{
				cardThumb.getCard().isAce = false;
			}

		}

		CardManager.instance.savePlayerData();
			
		onGameStart();
	}
	
	public void onGameStart()
	{
	}
}
