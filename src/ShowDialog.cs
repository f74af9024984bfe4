/*
 * Opens a hub dialog for a chosen URL path. Preset buttons fill the URL field, and Show Dialog
 * passes it to the plugin and blocks the interface. CallbackClose, named by string in that call,
 * logs the returned JSON and unblocks.
 */
using UnityEngine;
using System;
using DRATADEXHub2Plugin;


	public class ShowDialog : FrizzleMonoBehaviour
	{
		public Rect feedButtonRect;
        public Rect gameTabButtonRect;
        public Rect wallButtonRect;
        public Rect changeAvatarButtonRect;
        public Rect urlLabelRect;
        public Rect urlTextFieldRect;
        public Rect showDialogButtonRect;
        public Rect backButtonRect;
		
        private String urlStringToEdit = "url";
		
		private void Start()
		{
			debugWindow.PushDebugMessage("ShowDialog Scene");

			CalculateRect(ref feedButtonRect);
			CalculateRect(ref gameTabButtonRect);
			CalculateRect(ref wallButtonRect);
			CalculateRect(ref changeAvatarButtonRect);
			CalculateRect(ref urlLabelRect);
			CalculateRect(ref urlTextFieldRect);
			CalculateRect(ref showDialogButtonRect);
			CalculateRect(ref backButtonRect);
		}
		
        private void CallbackClose(String strJSON)
        {
            debugWindow.PushDebugMessage(strJSON);

            BlockInterface(false);
        }

		public override void OnMyGUI()
		{
            if( GUI.Button(feedButtonRect, "Home") )
            {
                urlStringToEdit = "home";
            }
            if( GUI.Button(gameTabButtonRect, "Game Tab") )
            {
                urlStringToEdit = "game";
            }
            if( GUI.Button(wallButtonRect, "User") )
            {
                urlStringToEdit = "user";
            }
            if( GUI.Button(changeAvatarButtonRect, "Change Avatar") )
            {
                urlStringToEdit = "edit/profile?edit=true";
            }
			
			if( GUI.Button(showDialogButtonRect, "Show Dialog"))
			{
				// The interface is blocked on every press, and only CallbackClose frees it.
				DRATADEXHub.plugin.ShowDialog(urlStringToEdit, gameObject, "CallbackClose");
                BlockInterface(true);
			}
			
			
			if( GUI.Button( backButtonRect, "Back"))
			{
				Application.LoadLevel("GameScene");
			}
			
			GUI.Label(urlLabelRect, "URL");
			// Drawn after the preset buttons, so a choice made this frame appears in the field at
			// once and typed edits overwrite it.
			urlStringToEdit = GUI.TextField(urlTextFieldRect, urlStringToEdit);
			
		}
	}
