/*
 * Drives one card thumbnail in NGUI. A short press opens the card's detail popup, while a press
 * held on the thumb longer than LONG_CLICK_TIME lifts it out of its scroll grid and makes it
 * follow the pointer. On release, MainView.checkCardSlot decides whether the drop lands on a slot:
 * setMoveToSlot places it there, and otherwise setMoveToGrid returns it to the saved parent and
 * position. OnPress sets the press flag and start time that Update reads every frame, and
 * pCard.position records whether the card sits in the grid or in a slot.
 */
using UnityEngine;

public class CardThumb : MonoBehaviour
{
	public const int CARD_DEPTH = 21;
	public const float LONG_CLICK_TIME = 0.2f;

	public GameObject aceCheckBox;
	public GameObject aceMark;

	/// <summary>
	/// Index handed back to MainView.checkCardSlot when the dragged thumb is dropped.
	/// </summary>
	private int cardIndex;
	private bool isPress;
	private bool isDragging;
 	private int position;
	private float oldTime;
	private Transform oldParent;
	/// <summary>
	/// Where setMoveToGrid puts the thumb back. It is captured at drag start only while the card is
	/// in the grid, or by setMoveToSlot with init true.
	/// </summary>
	private Vector3 oldPosition;	
	private Vector3 clickPosition;
	private Card pCard;
	/// <summary>
	/// Slot the card occupies, set by setMoveToSlot and reactivated when a drag lifts the card out
	/// of it.
	/// </summary>
	private GameObject pSlot;
	public bool isAce;

	void Start ()
	{
		oldParent = transform.parent;
		oldPosition = Vector3.zero;

		aceCheckBox.GetComponent<UICheckbox>().isChecked = false;
		// Groups this checkbox as a radio button with the other checkboxes under MainView.root.
		aceCheckBox.GetComponent<UICheckbox>().radioButtonRoot = MainView.root;
		aceCheckBox.SetActive(false);

		aceMark.gameObject.SetActive(false);

	}
	
	void Update ()
	{
	    if (isPress)
		{
			if(isDragging)
			{				
				Vector3 org = UICamera.mainCamera.WorldToScreenPoint(transform.position);
				// Keeps the thumb's own screen depth so ScreenToWorldPoint lands in its plane, and
				// raises the point 52 pixels so the card sits above the pointer.
				Vector3 pnt = new Vector3((float)Input.mousePosition.x , (float)Input.mousePosition.y +52f, org.z );
				Vector3 p = UICamera.mainCamera.ScreenToWorldPoint(pnt);
				transform.position = new Vector3(p.x,p.y,-2f);
			}
			else
			{
				bool flag =false;
				RaycastHit hit;
				Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				// Until the drag starts, the press stays valid only while the pointer ray still
				// hits this thumb's collider; moving off it cancels the press.
				Physics.Raycast(ray, out hit);
				if(hit.collider != null)
				{
					CardThumb card = hit.collider.GetComponent<CardThumb>();
					if(card != null && card.Equals(this))
					{
						flag = true;
					}
				}
				if(flag == true)
				{
					// Example: pressed at 3.00 s, at 3.25 s the elapsed 0.25 exceeds 0.2, so the
					// drag begins on this frame.
					if(Time.time-oldTime > LONG_CLICK_TIME) 
					{
						isDragging = true;

						GetComponentInChildren<UITexture>().depth++;
						GetComponentInChildren<UITexture>().alpha = 0.6f;

						// Removing the drag-panel component and reparenting to MainView.root keep
						// the scroll panel from moving the card while it is dragged.
						Destroy(GetComponent<UIDragPanelContents>());				
						transform.parent = MainView.root;
						
						if(pCard.position == CardPosition.grid)
						{
							Vector3 tmpPos = transform.position;	
							oldPosition = new Vector3(tmpPos.x,tmpPos.y,tmpPos.z);
						}
						else if(pCard.position == CardPosition.slot)
						{
							pSlot.SetActive(true);//슬롯활성화
							// A card lifted from a slot is unslotted in MainView right away,
							// before any drop target is known.
							MainView.instance.unSlotCard(pCard,pSlot.GetComponent<CardEmptySlot>().slotNumber);
						}
						// Toggling the object off and on runs its components' OnDisable and
						// OnEnable within the same frame.
						gameObject.SetActive(false);
						gameObject.SetActive(true);
					}
				} 
				else
				{
					isPress = false;
				}
			}
		}
	}

	public void setCard(int index, Card card)
	{
		cardIndex = index;
		pCard = card;		
		isAce = card.isAce;
	}

	public Card getCard()
	{
		return pCard;
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			isPress = true;
			oldTime = Time.time;
			clickPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		} 
		else
		{
			isPress = false;
			oldTime = 0;

			if(isDragging)
			{
				isDragging = false;
				// Resets to the fixed base depth 21, the value of CARD_DEPTH, undoing the
				// increment made at drag start.
				GetComponentInChildren<UITexture>().depth = 21;
				GetComponentInChildren<UITexture>().alpha = 1f;
				
				GameObject slot = MainView.instance.checkCardSlot(cardIndex, transform.position);
				if(slot)
				{
					setMoveToSlot(slot);
				}
				else
				{
					setMoveToGrid();
					//기존에 있던 장소로 이동
				}
			}
			else
			{
				Vector3 clickPosition2 = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

				// Unity's Vector3 equality allows only tiny differences, so any pointer movement
				// between press and release suppresses the popup.
				if(clickPosition2 == clickPosition)
				{
					MainView.instance.openCardViewPopup(pCard);
				}
				
			}	
		}
	}

	/// <summary>
	/// Places a thumb into a slot without a drag. With init true it first saves the parent and
	/// position for a later return to the grid and removes the drag-panel component.
	/// </summary>
	public void setMoveToSlot(bool init, GameObject slot)
	{
		if(init)
		{
			Vector3 tmpPos = transform.position;	
			oldPosition = new Vector3(tmpPos.x,tmpPos.y,tmpPos.z);
			oldParent = transform.parent;
			
			Destroy(GetComponent<UIDragPanelContents>());
		}
		setMoveToSlot(slot);
	}

	public void setMoveToSlot(GameObject slot)
	{
		Vector3 endPos = slot.transform.position;		
		transform.parent = MainView.instance.ground.transform;
		transform.position = new Vector3(endPos.x,endPos.y,-1f);		

		MainView.instance.gridSort();
		pCard.position = CardPosition.slot;
		pSlot = slot;
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	public void setMoveToGrid()
	{				
		transform.parent = oldParent;
		transform.position = new Vector3(oldPosition.x,oldPosition.y,oldPosition.z);		
		gameObject.AddComponent<UIDragPanelContents>();

		MainView.instance.gridSort();
		pCard.position = CardPosition.grid;
		// Returning to the grid clears the ace checkbox and isAce, so ace status does not carry
		// over from a slot.
		aceCheckBox.GetComponent<UICheckbox>().isChecked = false;
		isAce = false;
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	void OnActivate()
	{
		MainView.instance.setAceCheck(gameObject);
	}
	
	public void setAceCheckActive(bool act)
	{
		aceCheckBox.SetActive(act);
	}

	public void setAceCheck(bool check)
	{
		aceCheckBox.GetComponent<UICheckbox>().isChecked = check;
	}

	public bool getAceCheck()
	{
		return aceCheckBox.GetComponent<UICheckbox>().isChecked;
	}

	public void setAceMarkActive(bool act)
	{
		aceMark.SetActive(act);
	}
}
