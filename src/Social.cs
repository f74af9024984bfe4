/*
 * Drives social-network requests through the hub plugin for whichever service is selected,
 * Facebook or Google+. Each action builds a JSON payload, often from a string dictionary, and
 * calls SocialRequest with the service name, a request type and the name of a method on this
 * object that receives the reply. Requesting the invitation list stores the first returned user's
 * uid, name and picture. That stored friend then enables an invite button and addresses app
 * messages, and switching service clears it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DRATADEXHub2Plugin;


	public class Social : FrizzleMonoBehaviour
	{
		public Rect backButtonRect;
        public Rect facebookButtonRect;
        public Rect googleButtonRect;
        public Rect sinaButtonRect;
		public Rect shareButtonRect;
		public Rect messageButtonRect;
		public Rect invitationListbuttonRect;
		public Rect inviteButtonRect;
		public Rect mePhotoButtonRect;

        /// <summary>
        /// fbState and gpState mirror the two toggles, and OnMyGUI keeps them mutually exclusive
        /// and in step with serviceName.
        /// </summary>
        private bool fbState = true;
        private bool gpState = false;

        private string serviceName = SocialService.Facebook;

        private String friendUid;

        private String friendName;
        private Texture2D friendPicture;
		
		IEnumerator LoadAvtarImage(string url)
		{
			// Yields until the download finishes, then keeps the image as the invite button's
			// content.
			WWW www = new WWW(url);
			yield return www;
			friendPicture = www.texture;
		}

        private void LogCallback(String strJSON)
        {
            debugWindow.PushDebugMessage(strJSON);
        }

        private void ShareAppActivity()
        {
            // Sends the keys name, picture, description, link and text; JSONObject turns the
            // dictionary into a flat object of strings.
            var d = new Dictionary<string, string>();
            d.Add("name", "Threasure Chest!!");
            d.Add("picture", "http://dicimg.naver.com/endic/en_thumb/sourcing_images/0/563_cobis_20070206153322.jpg");
            d.Add("description", "Awesome!");
            d.Add("link", "http://mobile.example");
            d.Add("text", "This is prefilled text.");

            var json = new JSONObject(d);

            int ret = DRATADEXHub.plugin.SocialRequest(serviceName, SocialRequestType.Share, json.ToString(), gameObject, "LogCallback");
            // A nonzero return is logged with the service and request type; a zero return leaves
            // the reporting to LogCallback.
            if( ret!=0 ) debugWindow.PushDebugMessage("SocialAction : "+serviceName+":"+SocialRequestType.Share+": ret = "+ret);
        }

        private void SendAppMessage()
        {
            var d = new Dictionary<string, string>();
            d.Add("message", "It's an app message!");
            // Without a stored friend, the message goes out with no "to" field.
            if(friendUid!=null) d.Add("to", friendUid);

            var json = new JSONObject(d);

            int ret = DRATADEXHub.plugin.SocialRequest(serviceName, SocialRequestType.AppMessage, json.ToString(), gameObject, "LogCallback");
            if( ret!=0 ) debugWindow.PushDebugMessage("SocialAction : "+serviceName+":"+SocialRequestType.AppMessage+": ret = "+ret);
        }

        private void RequestInvitationList()
        {
            // Passes null as the payload and routes the reply to InvitationListCallback rather
            // than to LogCallback.
            int ret = DRATADEXHub.plugin.SocialRequest(serviceName, SocialRequestType.InvitationList, null, gameObject, "InvitationListCallback");
            if (ret != 0) debugWindow.PushDebugMessage("SocialAction : " + serviceName + ":" + SocialRequestType.InvitationList + ": ret = " + ret);
        }
		
		private void InvitationListCallback(String strJSON)
		{
			debugWindow.PushDebugMessage(strJSON);
			
			JSONObject json = new JSONObject(strJSON);
			JSONObject users = json.GetField("users");

			// Only the first listed user is kept; an empty list leaves any earlier friend in
			// place.
			if( users.list.Count > 0 )
			{
				JSONObject user = users[0];
				friendUid = user.GetField("uid").str;
				friendName = user.GetField("name").str;

				// The picture loads asynchronously, so the invite button can appear before its
				// image does.
				StartCoroutine(LoadAvtarImage(user.GetField("picture").str));
			}
			
			BlockInterface(false);
		}
		
		private void SendAppInvitation()
		{
			var d = new Dictionary<string, string>();
			// Uses friendUid as InvitationListCallback stored it; the button that calls this
			// method is drawn only once a friend name is set.
			d.Add("to", friendUid);
			d.Add("message", "It's an app invitation!");

			var json = new JSONObject(d);

			int ret = DRATADEXHub.plugin.SocialRequest(serviceName, SocialRequestType.AppInvitation, json.ToString(), gameObject, "LogCallback");
			if( ret!=0 ) debugWindow.PushDebugMessage("SocialAction : "+serviceName+":"+SocialRequestType.AppInvitation+": ret = "+ret);
		}

        private void MePhoto()
        {
            // The query, HTTP method and params are written as a literal JSON string rather than
            // built with JSONObject, and the return value goes unlogged.
            int ret = DRATADEXHub.plugin.SocialRequest(serviceName, SocialRequestType.Query,
                             "{\"query\": \"me/photos\",\"method\": \"POST\",\"params\": {\"message\": \"Jane Doe~\",\"url\": \"http://photos.example/image/sample.jpg\"}}",
                             gameObject, "LogCallback");

        }

		private void ResetFriendInfo()
		{
			friendUid= null;
			friendName = null;
			friendPicture = null;
		}
		
		private void Start()
		{
			CalculateRect(ref backButtonRect);
            CalculateRect(ref facebookButtonRect);
            CalculateRect(ref googleButtonRect);
            CalculateRect(ref sinaButtonRect);
			CalculateRect(ref shareButtonRect);
			CalculateRect(ref messageButtonRect);
			CalculateRect(ref invitationListbuttonRect);
			CalculateRect(ref inviteButtonRect);
			CalculateRect(ref mePhotoButtonRect);
		}

		public override void OnMyGUI()
		{
			if( GUI.Button( backButtonRect, "Back"))
			{
				Application.LoadLevel("GameScene");
			}

            // GUI.Toggle returns true while the toggle is on, so the !fbState test limits this
            // branch to the click that switches it on; the other toggle is then turned off and
            // friend data from the old service is dropped.
            if(GUI.Toggle(facebookButtonRect, fbState, "Facebook") && !fbState)
            {
                fbState = true;
                gpState = false;

                serviceName = SocialService.Facebook;

                ResetFriendInfo();
            }

            if(GUI.Toggle(googleButtonRect, gpState, "Google+") && !gpState)
            {
                gpState = true;
                fbState = false;

                serviceName = SocialService.GooglePlus;

                ResetFriendInfo();
            }

			if( GUI.Button(shareButtonRect, "Share App Activity"))
			{
                ShareAppActivity();
			}
			
			if( GUI.Button(messageButtonRect, "Send App Message"))
			{
                SendAppMessage();
			}
			
			if( GUI.Button(invitationListbuttonRect, "Request Invitation List"))
			{
				RequestInvitationList();
			}
			
			// friendName is checked first, so the button is not drawn at all until a friend has
			// been stored.
			if(friendName != null && GUI.Button(inviteButtonRect, friendPicture))
			{
				SendAppInvitation();
			}
			
			if( GUI.Button(mePhotoButtonRect, "Me Photo"))
			{
                MePhoto();
			}
		}
	}
