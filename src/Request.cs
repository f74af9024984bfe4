/*
 * Lets a user send a free-form request through the hub plugin. Preset buttons fill the URL and
 * JSON text fields, and the Request button sends them with AsyncRequest. The interface then stays
 * blocked until the reply reaches CallbackResponse, which logs it and unblocks.
 */
using UnityEngine;
using System;
using DRATADEXHub2Plugin;


	public class Request : FrizzleMonoBehaviour
	{
		public Rect myInfoButtonRect;
        public Rect otherInfoButtonRect;
        public Rect somethingNewButtonRect;
        public Rect urlLabelRect;
        public Rect urlTextFieldRect;
        public Rect jsonLabelRect;
		public Rect jsonTextFieldRect;
		public Rect requestButtonRect;
		public Rect backButtonRect;
		
		private String urlStringToEdit = "url";
		private String jsonStringToEdit = "json";
		
		private void Start()
		{
			debugWindow.PushDebugMessage("Request Scene");

			CalculateRect(ref myInfoButtonRect);
			CalculateRect(ref otherInfoButtonRect);
			CalculateRect(ref somethingNewButtonRect);
			CalculateRect(ref urlLabelRect);
			CalculateRect(ref urlTextFieldRect);
			CalculateRect(ref jsonLabelRect);
			CalculateRect(ref jsonTextFieldRect);
			CalculateRect(ref requestButtonRect);
			CalculateRect(ref backButtonRect);
		}
		
        /// <summary>
        /// Named by string in the AsyncRequest call, so renaming this method cuts off the reply.
        /// </summary>
        private void CallbackResponse(String strJSON)
        {
            debugWindow.PushDebugMessage(strJSON);

            BlockInterface(false);
        }

		public override void OnMyGUI()
		{
            if( GUI.Button(myInfoButtonRect, "My Info") )
            {
                urlStringToEdit = "user/me";
                jsonStringToEdit = string.Empty;
            }

            if( GUI.Button(otherInfoButtonRect, "Other Info") )
            {
				urlStringToEdit = "users";
                // Builds an object whose uid_list field is an array of two entries; the inner
                // quotes in each literal make the entries JSON strings rather than numbers.
                var json = new JSONObject(JSONObject.Type.OBJECT);
                var list = new JSONObject(JSONObject.Type.ARRAY);
                list.Add(new JSONObject("\"1234567\""));
                list.Add(new JSONObject("\"1234568\""));
                json.AddField("uid_list", list);

                jsonStringToEdit = json.ToString();
            }

            if( GUI.Button(somethingNewButtonRect, "Something New") )
            {
                urlStringToEdit = "user/me/notifications";
                jsonStringToEdit = string.Empty;
            }
			
			if( GUI.Button(requestButtonRect, "Request"))
			{
				// Only a zero return blocks the interface; any other value is logged instead, and
				// the controls stay usable.
				int ret = DRATADEXHub.plugin.AsyncRequest(urlStringToEdit, jsonStringToEdit, gameObject, "CallbackResponse");
				if( ret != 0 ) debugWindow.PushDebugMessage("AsyncRequest returns " + ret);
                else BlockInterface(true);

			}
			
			if( GUI.Button( backButtonRect, "Back"))
			{
				Application.LoadLevel("GameScene");
			}
			
			GUI.Label(urlLabelRect, "URL");
			GUI.Label(jsonLabelRect, "JSON");
			// The text fields are drawn after the buttons, so a preset chosen this frame shows at
			// once, and whatever the user types replaces the stored strings.
			urlStringToEdit = GUI.TextField(urlTextFieldRect, urlStringToEdit);
			jsonStringToEdit = GUI.TextField(jsonTextFieldRect, jsonStringToEdit);
			
		}
	}
