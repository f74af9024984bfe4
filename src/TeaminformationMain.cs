/*
 * Sets up a two-screen team view: eleven empty slots parented to a ground object and placed by
 * formation type, plus a grid of card thumbnails. Left and right buttons swap which screen and
 * thumbnail panel are in view. Start runs initGround, setFormation and initCards in that order,
 * waits one frame, then calls setSlotCards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeaminformationMain : MonoBehaviour
{
	public enum TeamInformationState
	{
		start,
		ground,
		cardList,
		aceSelect
	}

	public GameObject screenLeft;
	public GameObject screenRight;
	public GameObject toLeftButton;
	public GameObject toRightButton;
	public GameObject ground;
	public GameObject guiCardThumbnail;
	public GameObject guiCardThumbnailGrid;
	public GameObject guiGround;
	public GameObject emptySlot;
	public GameObject cardThumbnail;
	
	public static Transform root;
	public static TeaminformationMain instance;

	private ArrayList cardSlots;
	private ArrayList thumbnailCards;
	private TeamInformationState curState;

	void Awake()
	{
		root = transform;
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	// Use this for initialization
	IEnumerator Start () {
		CardManager.instance.initTeaminformation();

		curState = TeamInformationState.ground;
		toRightButton.SetActive (false);

		initGround ();

		setFormation (CardManager.instance.getFormationType ());
		initCards ();
		// Yields one frame, so setSlotCards runs on the next frame after initCards has created the
		// thumbnails.
		yield return null;
		setSlotCards ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void onToLeftButtonPress()
	{
		// Hard-coded positions bring the right-hand layout and thumbnail panel into view;
		// onToRightButtonPress restores the other layout, and only the opposite button is left
		// active.
		screenRight.transform.localPosition = new Vector3 (1.227891f, 0, 0);
		screenLeft.transform.localPosition = new Vector3 (-0.8885317f, 0, 0);
		guiCardThumbnail.transform.localPosition = new Vector3 (-282.7074f, -71.01299f, 0);
		toLeftButton.SetActive (false);
		toRightButton.SetActive (true);
	}
	
	public void onToRightButtonPress()
	{
		screenLeft.transform.localPosition = new Vector3 (-2.116423f, 0, 0);
		screenRight.transform.localPosition = new Vector3 (0, 0, 0);
		guiCardThumbnail.transform.localPosition = new Vector3 (-1675.5037f, -71.01299f, 0);
		toLeftButton.SetActive (true);
		toRightButton.SetActive (false);
	}

	public void initGround()
	{
		cardSlots = new ArrayList ();

		for(int i =0;i<11;i++)
		{
			GameObject slot = (GameObject)GameObject.Instantiate (emptySlot, new Vector3 (1, 1, 1), Quaternion.identity);
			slot.name = i + "_CardSlot";
			// Slots start at unit scale at the ground's local origin; setFormation moves them
			// afterwards, so it must run after initGround.
			slot.transform.parent = ground.transform;
			slot.transform.localScale = new Vector3(1,1,1);
			slot.transform.localPosition = new Vector3(0,0,0);
			cardSlots.Add(slot);
		}

	}
	
	public void setFormation(FormationType type)
	{
		switch(type)
		{
		case FormationType.X1 :
			// Index i places slot i in the ground's local space, e.g. slot 10 sits alone at (0,
			// -0.6523173) in the bottom row; z of -0.001 offsets the slots slightly from the
			// ground.
			float[] pos_X = {-0.1982532f,0.1662769f,-0.5691786f,-0.1982532f,0.1662769f,0.5372024f,-0.5691786f,-0.1982532f,0.1662769f,0.5372024f,0};
			float[] pos_Y = {0.6523172f,0.6523172f,0.2238343f,0.2238343f,0.2238343f,0.2238343f,-0.21743926f,-0.2174392f,-0.2174392f,-0.2174392f,-0.6523173f};
			for(int i = 0 ; i < 11;i++)
			{
				GameObject obj = (GameObject)(cardSlots[i]);
				obj.transform.localPosition = new Vector3(pos_X[i],pos_Y[i],-0.001f);
			}
			break;
		case FormationType.X2 :
			break;
		default :
			
			break;
			
		}
	}
	
	public void initCards()
	{
		thumbnailCards = new ArrayList ();
		
		// Thumbnail i receives index i and user card i through CardThumb.setCard, and the grid is
		// repositioned once after every thumbnail has been added.
		for(int i=0;i<CardManager.instance.getUserCardCount(); i++)
		{
			Card card = CardManager.instance.getUserCard(i);
			GameObject thumbnailCard = (GameObject)GameObject.Instantiate (cardThumbnail, new Vector3 (1, 1, 1), Quaternion.identity);
			thumbnailCard.name = i + "_CardThumbnail";
			thumbnailCard.transform.parent = guiCardThumbnailGrid.transform;
			thumbnailCard.transform.localScale = new Vector3(1,1,1);
			thumbnailCard.transform.localPosition = new Vector3(0,0,0);
			thumbnailCard.GetComponent<CardThumb> ().setCard(i,card);
			thumbnailCards.Add(thumbnailCard);
		}

		gridSort ();
	}
	
	public void gridSort()
	{
		guiCardThumbnailGrid.GetComponent<UIGrid> ().Reposition ();
	}

	public void setSlotCards()
	{

	}
}
