/*
 * Runs the guest sign-in flow on the title screen using the shared HubManager. While logged out,
 * it offers either creating a guest or authenticating the stored guest id. Once logged in, it
 * offers acquiring a candidate uid, binding the guest to it and starting the game. Each request
 * blocks the interface and its callback, named by string, unblocks it. The exception is a
 * successful bind, which chains a user/me request whose callback records the country and loads
 * TitleUserScene.
 */
using UnityEngine;
using System;
using DRATADEXHub2Plugin;


	public class TitleGuest : FrizzleMonoBehaviour
	{
		public Rect firstButtonRect;
		public Rect secondButtonRect;
		public Rect thirdButtonRect;

        /// <summary>
        /// Becomes true after AcquireUidCallback receives a uid, which reveals the Guest Bind
        /// button.
        /// </summary>
        private bool acquireUid;

        private String candidateuid;
		
		HubManager hubManager;
		
		private void Start()
		{
			CalculateRect(ref firstButtonRect);
			CalculateRect(ref secondButtonRect);
			CalculateRect(ref thirdButtonRect);

			acquireUid = false;
			
			hubManager = HubManager.Instance;
		}

		private void UserMeCallback(String strJSON)
		{
			JSONObject json = new JSONObject(strJSON);

			JSONObject errorCode = json.GetField("error_code");
			
			// Success needs error_code to be present and numerically zero; the country is stored
			// only then, but the scene loads either way.
			if(errorCode != null && (int)errorCode.n == 0)
			{
				JSONObject country = json.GetField("country");
				hubManager.country = country.str;
			}
			
			Application.LoadLevel("TitleUserScene");
		}
		
		private void GuestBindCallback(String strJSON)
		{
			debugWindow.PushDebugMessage("GuestBind Callback Json : " + strJSON + "\n");
			
			JSONObject json = new JSONObject(strJSON);
			JSONObject errorCode = json.GetField("error_code");
			
			// On success the guest is marked bound and the account uid stored before user/me is
			// requested, and the interface stays blocked until the scene changes; on failure it is
			// unblocked here.
			if(errorCode != null && (int)errorCode.n == 0)
			{
				hubManager.SetStateBinded();
				hubManager.loggedin = true;
                hubManager.uid = json.GetField("uid").str;
				
				DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "UserMeCallback");
			}
			else
			{
				BlockInterface(false);
			}
			
			debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
		}
		
		private void AcquireUidCallback(String strJSON)
		{
			debugWindow.PushDebugMessage("AcquireUid Callback Json : " + strJSON + "\n");
			
			JSONObject json = new JSONObject(strJSON);
            JSONObject canduid = json.GetField("uid");
			
			// A reply without a uid leaves acquireUid and any earlier candidate unchanged.
			if( canduid != null )
			{
				candidateuid = canduid.str;
                acquireUid = true;
			}

            BlockInterface(false);

            debugWindow.PushDebugMessage(hubManager.GetCurrentInformation() + "\nCANDIDATE_UID : " + candidateuid + "\n");
		}
		
		private void GuestCallback(String strJSON)
		{
			debugWindow.PushDebugMessage("Guest Callback Json : " + strJSON + "\n");
			
			JSONObject json = new JSONObject(strJSON);
			String type = json.GetField("type").str;
			
			// The reply's type field tells which request it answers; only guest/create returns a
			// new guest_uid to save.
			if( type.CompareTo("guest/create") == 0 )
			{
                hubManager.SaveGuestuid(json.GetField("guest_uid").str);
				hubManager.loggedin = true;
			}
			else if( type.CompareTo("guest/auth") == 0 )
			{
				hubManager.loggedin = true;
			}
			
			BlockInterface(false);
			
			debugWindow.PushDebugMessage(hubManager.GetCurrentInformation());
		}
		
		public override void OnMyGUI()
		{
			if( !hubManager.loggedin )
			{
				String guestuid = hubManager.GetGuestuid();
				
				// An empty stored guest id means only Guest Create is offered; otherwise the
				// stored id is authenticated.
				if ( guestuid == string.Empty )
				{
					if( GUI.Button(firstButtonRect, "Guest Create"))
					{
                        if (DRATADEXHub.plugin.AsyncRequest("guest/create", string.Empty, gameObject, "GuestCallback") == 0)
							BlockInterface(true);
					}
				}
				else
				{
					if( GUI.Button(firstButtonRect, "Guest Auth"))
                    {
                        debugWindow.PushDebugMessage("guestuid = " + guestuid);

                        // The id is spliced in without quotes, so an id of 42 yields
                        // {"guest_uid":42}.
                        if (DRATADEXHub.plugin.AsyncRequest("guest/auth", "{\"guest_uid\":" + guestuid + "}", gameObject, "GuestCallback") == 0)
                            BlockInterface(true);
					}
				}
			}
			else
			{
                if (GUI.Button(firstButtonRect, "Acquire Uid"))
                {
                    if (DRATADEXHub.plugin.GuestAcquireUid(gameObject, "AcquireUidCallback") == 0)
                        BlockInterface(true);
                }
				
				if(acquireUid == true)
				{
                    if (GUI.Button(secondButtonRect, "Guest Bind"))
                    {
                        // Binds the stored guest id to the candidate uid that AcquireUidCallback
                        // saved.
                        if (DRATADEXHub.plugin.GuestBind(hubManager.GetGuestuid(), candidateuid, gameObject, "GuestBindCallback") == 0)
                            BlockInterface(true);
                    }
				}
				
				if( GUI.Button(thirdButtonRect, "Play Game") )
				{
					Application.LoadLevel("GameScene");
				}
			}
		}
	}
