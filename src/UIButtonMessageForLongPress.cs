/*
 * Sends functionName to target once a press has been held longer than 0.3 seconds. OnPress records
 * the press time, and Update checks it each frame. When it fires, it cancels the touch's pending
 * click and disables the object's UIButtonMessage components. After any release, Update sends the
 * UIButton a release and re-enables them. A drag or scroll on an object with UIDragPanelContents
 * cancels the pending long press.
 */
using UnityEngine;

public class UIButtonMessageForLongPress : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool includeChildren = false;

	const float pressInterval = 0.3f;
	float? m_PressedTime;

	bool m_bEndProcess;

	void OnPress(bool isPressed)
	{
		if (enabled)
		{
			if(isPressed == true)
			{
				m_PressedTime = Time.time;
			}
			else
			{
				m_PressedTime = null;
				m_bEndProcess = true;
			}
		}
	}

	void Update()
	{
		if(m_PressedTime != null)
		{
			float? pt = Time.time - m_PressedTime;
			if(pt > pressInterval)
			{
				m_PressedTime = null;
				// Clearing pressed and the click notification keeps NGUI from also treating the
				// release as a click on this object.
				if( UICamera.currentTouch != null && UICamera.currentTouch.pressed == this.gameObject )
				{
					UICamera.currentTouch.pressed = null;
					UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
				}

				EnableOtherMsg( false );

				Send();
			}
		}
		else if(m_bEndProcess)
		{
			UIButton button = this.gameObject.GetComponent<UIButton>();
			if(button != null)
			{
				button.OnPress( false );
			}
			m_bEndProcess = false;

			EnableOtherMsg( true );
		}
	}

	void EnableOtherMsg( bool bEnable )
	{
		UIButtonMessage[] msgs = this.gameObject.GetComponents<UIButtonMessage>();
		foreach( UIButtonMessage msg in msgs )
		{
			msg.enabled = bEnable;
		}
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}        
		if (target == null)
		{
			// With no target set, the message goes to this object, and the target stays set to it
			// afterwards.
			target = gameObject;
		}
		if (includeChildren)
		{
			Transform[] transforms = target.GetComponentsInChildren<Transform>();

			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrag( Vector2 delta )
	{
		CheckDrag();
	}

	void OnScroll( float delta )
	{
		CheckDrag();
	}

	void CheckDrag()
	{
		UIDragPanelContents dragContent = this.gameObject.GetComponent<UIDragPanelContents>();
		if( dragContent != null )
		{
			m_PressedTime = null;
		}
	}

}
