/*
 * Runs the friend list panel as it slides in and out. Start parks the panel at x = -965 and saves
 * the list's starting position. setOpen resets the scroll and hides the list until the open tween
 * finishes. AfterOpen then shows it, lays out the grid, staggers the item tweens and sets the clip
 * area.
 */
using UnityEngine;
using System.Collections;

public class MenuFriendList : MonoBehaviour {
	public GameObject listItemPrefab;
	public GameObject listPanel;
	public GameObject grid;
	
	private GameContentType mGameType;
	private Chapter mChapter;
	private Match mMatch;
	
	private ArrayList mItemObjs;
	
	private Vector3 listPanelPosition;
	
	void Start(){
		gameObject.transform.localPosition = new Vector3(-965.0f, 0, gameObject.transform.localPosition.z);
		listPanelPosition = listPanel.transform.localPosition;
	}

	void Update(){

	}

	public void setOpen() {
		listPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		// Puts the list back at the position saved in Start, undoing any earlier scrolling.
		listPanel.transform.localPosition = new Vector3(listPanelPosition.x, listPanelPosition.y, listPanelPosition.z);
		listPanel.SetActive(false);
		open (true);
	}
	
	public void setClose() {
		open (false);
	} 
	
	private void open(bool flag) {
		TweenPosition oTweenPosition = GetComponent<TweenPosition>();
		if(flag){
			oTweenPosition.onFinished = AfterOpen;
		}else{
			// Clears the callback so the reverse tween does not run AfterOpen.
			oTweenPosition.onFinished = null;
			grid.GetComponent<GridExpansion>().setClose();
		}
		
		oTweenPosition.Play(flag);
		oTweenPosition.Reset();
	}
	
	private void AfterOpen(UITweener tw){
		listPanel.SetActive(true);
		grid.GetComponent<UIGrid>().Reposition();
		RefreshTweens();
		// Clips to a 700 by 410 area centred on the panel.
		listPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 700, 410);
		grid.GetComponent<GridExpansion>().setOpen();
	}
	
	private void RefreshTweens(){
		// Runs after Reposition, so each item's new layout y and z become both ends of its tween
		// and only x animates.
		UIDragPanelContents[] panelContents = grid.GetComponentsInChildren<UIDragPanelContents>();
		float delay = 0;
		foreach(UIDragPanelContents content in panelContents){
			TweenPosition tp = content.GetComponent<TweenPosition>();
			Vector3 orgPos = content.transform.localPosition;
			tp.from.y = orgPos.y;
			tp.from.z = orgPos.z;
			tp.to.y = orgPos.y;
			tp.to.z = orgPos.z;
			tp.delay = delay;
			// Each item starts 0.03 s after the one before; the third item waits 0.06 s.
			delay += 0.03f;
		}
	}
}
