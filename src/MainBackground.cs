/*
 * Runs a paged background: a draggable panel over a grid of content objects indexed by page. After
 * a drag, the grid snaps to an object whose name becomes the new page, and the menu moves from the
 * old page to the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AdjustCriterionInfo
{
	public AdjustCriterionInfo()
	{
		
	}
	
	public AdjustCriterionInfo(GameObject _criterion, float _speed, bool _isSkip, bool _isSmooth)
	{
		criterion = _criterion;
		speed = _speed;
		isSkip = _isSkip;
		isSmooth = _isSmooth;
	}
	
	public GameObject	criterion;
	public float		speed;
	public bool			isSkip;
	public bool			isSmooth;
	
}

public class MainBackground : MonoBehaviour 
{
	public UIGrid m_Grid;
	public List<GameObject> m_ContentObjs = new List<GameObject>();
	public int page = 1;

	bool m_IsLock = false;
	public bool isLock {
		get {
			return m_IsLock;
		}
		set {
			if(m_IsLock != value) {
				m_IsLock = value;
				// The panel's dragging is disabled while locked and is toggled only when the value
				// changes.
				GetComponent<UIDraggablePanel>().enabled = !value;
			}
		}
	}

	void Start()
	{
		setPage(page);

		
		GetComponent<UIDraggablePanel>().onDragFinished = OnDragFinished;
	}
	public void setPage(int page, bool bSpring = false)
	{
		this.page = page;
		// page indexes m_ContentObjs, so the default of 1 needs at least two entries.
		m_Grid.SetFocus(m_ContentObjs[page], bSpring);
	}

	void OnDragFinished()
	{
		isLock = true;

		var obj = m_Grid.Adjust(true, new AdjustCriterionInfo( m_ContentObjs[page], 100.0f,false,false), (GameObject adjObj) => { 
			isLock = false; 
		});

		// Content object names must be integers, or Int32.Parse throws. If the page did not
		// change, the lock is released here rather than by the snap callback.
		bool canAdjust = OnAfterChangePage(Int32.Parse(obj.name));
		if(!canAdjust) {
			isLock = false;
		}
	}

	/// <returns>changeFlag</returns>
	public bool OnAfterChangePage(int _page)
	{
		if(page != _page)
		{
			MenuMain.instance.closeMenu((eMAINPAGE)page);

			page = _page;

			MenuMain.instance.movePage((eMAINPAGE)page);
			MenuMain.instance.ShopSubMenu.Open(false);
			MenuMain.instance.SetPopupMenuUnShow(true);
			return true;
		}
		return false;
	}
}
