/*
 * Builds the horizontal row of game content buttons and opens and closes the panel. On the first
 * init call it creates a button for each content type that IsCreateContent accepts. Each button is
 * placed, wired to a numbered press handler, set up through MenuContent.init and given a GameMenu
 * component. Later init calls only refresh the lock state of the existing buttons. Opening also
 * registers the panel with the back-button manager, and closing unregisters it.
 */
using UnityEngine;
using System.Collections;

public class MenuContents : MonoBehaviour {
    public GameObject contentPrefab;
	public UIDraggablePanel dragPanel;
	private const float c_fStartPosX = -336;
	private const float c_fContentSize = 224;
    /// <summary>
    /// Null until the first init; setOpen walks this list, so init must run before setOpen.
    /// </summary>
    private ArrayList contentButtons;
	
    public void init () {
		if (contentButtons == null) {
			contentButtons = new ArrayList();
			float posx = c_fStartPosX;
			
		    // Tries enum values 0 through 4 and skips any that IsCreateContent rejects.
		    for (int i = 0; i < 5; i++) {
				if (!IsCreateContent((eCONTENT)i)) continue;
				
				GameObject mainContent = (GameObject)Instantiate(contentPrefab, new Vector3(1, 1, 1), Quaternion.identity);
				mainContent.transform.parent = gameObject.transform;
				
				mainContent.name = "ContentButton_" + i;
				mainContent.transform.localScale = new Vector3( 1 , 1 , 1 );
				
				// x moves 224 for each created button only; four buttons would sit at -336, -112,
				// 112 and 336.
				mainContent.transform.localPosition = new Vector3(posx, -30, 0);
				
				UIButtonMessage contentButton = mainContent.AddComponent<UIButtonMessage>();
				contentButton.target = gameObject;
				// Clicking calls onButtonPress_ plus the enum index, so each created index needs a
				// handler with that name.
				contentButton.functionName = "onButtonPress_" + i;
				
				UIDragPanelContents content = mainContent.GetComponent<UIDragPanelContents>();
				content.draggablePanel = dragPanel;
				
				eCONTENT eContent = (eCONTENT)i;
				
				MenuContent cont = mainContent.GetComponent<MenuContent>();
				if (IsOpenContent(eContent)) {
					cont.init( false, eContent );
				} else {
					cont.init (true, eContent);
				}
				
				// Adds a component by type name, for example "GameMenuNORMAL", which the press
				// handler later fetches as a GameMenu.
				mainContent.AddComponent(string.Format("GameMenu{0}", eContent));
				contentButtons.Add(mainContent);
				
				posx += c_fContentSize;
				
		    }
		} else {
			foreach(GameObject contentButton in contentButtons) {
				MenuContent cont = contentButton.GetComponent<MenuContent>();
				if (cont != null) {
					eCONTENT eContent = cont.ContentType;
					// The locked flag is the negation of IsOpenContent; MenuContent.init may still
					// lock the button by home level.
					cont.init (!IsOpenContent(eContent), eContent);
				}
			}
		}
		
		setOpen();
    }
	
	private bool IsOpenContent(eCONTENT eContent) {
		switch (eContent) {
		case eCONTENT.NORMAL:
		case eCONTENT.SPECIAL:
		case eCONTENT.COLOSSEUM:
		case eCONTENT.LEAGUE:
			return true;
		}
		return false;
	}
	
	private bool IsCreateContent(eCONTENT eContent) {
		switch (eContent) {
		case eCONTENT.NORMAL:
		case eCONTENT.SPECIAL:
		case eCONTENT.COLOSSEUM:
		case eCONTENT.LEAGUE:
			return true;
		}
		return false;
	}
	
	public void setOpen() {
		foreach(GameObject contentButton in contentButtons) {
			MatchButtonInfo info = contentButton.transform.Find("UnLockGroup").GetComponentInChildren<MatchButtonInfo>();
			if(info != null) {
				info.Reset();        
			}
		}
		
		open (true);
		
		// The check keeps the panel from being registered twice when it is opened again.
		if(AppBackButtonManager.Instance.IsHaveObject(this) == false)
			AppBackButtonManager.Instance.AddObject(this);
	}
	
	public void setClose() {
		open (false);
		
		if(AppBackButtonManager.Instance.IsHaveObject(this))
			AppBackButtonManager.Instance.RemoveObject(this);
	}
	
	private void open(bool flag) {
		TweenPosition oTweenPosition = GetComponent<TweenPosition>();
		oTweenPosition.Play(flag);
		oTweenPosition.Reset();
	}
    
	public void onButtonPress_0(GameObject BtnObject) {
		// Locked buttons ignore presses entirely, including the tutorial step checks.
		if (!BtnObject.GetComponent<MenuContent>().isLock) {
	        MenuMain.instance.SetPopupMenuUnShow(true);

			bool retVal = BtnObject.GetComponent<GameMenu>().SetGameMenu(null);
			// The panel closes only when SetGameMenu reports success.
			if (retVal) {
				setClose();
			}
			
			if(TutorialManager.CreateInstance && TutorialManager.Instance.IsState (eTutorialStep.STEP_MATCH4)) {
				TutorialManager.Instance.SetNextStep();
			} else if(TutorialManager.CreateInstance && TutorialManager.Instance.IsState (eTutorialStep.STEP_MATCH_3_3)) {
				TutorialManager.Instance.SetNextStep();
			}
		}
	}
	
	public void onButtonPress_1(GameObject BtnObject) {
		this.onButtonPress_0( BtnObject );
	}
	
	public void onButtonPress_2(GameObject BtnObject) {
		this.onButtonPress_0( BtnObject );
	}
	
	public void onButtonPress_3(GameObject BtnObject) {
		this.onButtonPress_0( BtnObject );
	}
	
	/// <summary>
	/// Goes back in the main menu and drops this panel from the back-button list.
	/// </summary>
	public void AppBackButtonClick()
	{
		MenuMain.instance.onGotoBack();
		
		AppBackButtonManager.Instance.RemoveObject( this );
	}	
}
