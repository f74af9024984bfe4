/*
 * Main menu of the hub sample. Start converts four fractional button rects to pixels and, for a
 * bound user, starts coroutines that download the avatar and country flag. OnMyGUI shows Back to
 * everyone, three scene buttons only to bound users, and the images once loaded. Guest state, uid
 * and country come from HubManager.
 */
using UnityEngine;
using System.Collections;

public class Game : FrizzleMonoBehaviour {
	
	/// <summary>
	/// 			BACK
	/// SHOW DIALOG				SOCIAL	
	/// ASYNC REQUEST	    		SOCIAL
	/// </summary>
	public Rect firstButtonRect;
	public Rect secondButtonRect;
	public Rect thirdButtonRect;
	public Rect forthButtonRect;
	
	private Texture2D avatarTexture;
	private Texture2D flagTexture;
	
	void Start () {
		CalculateRect(ref firstButtonRect);
		CalculateRect(ref secondButtonRect);
		CalculateRect(ref thirdButtonRect);
		CalculateRect(ref forthButtonRect);
		// Guests skip the downloads; the null checks keep a texture that is already loaded from
		// being fetched again.
		if(!HubManager.Instance.IsGuest()) {
			if (avatarTexture == null) {
				StartCoroutine(LoadAvtarImage(HubManager.Instance.uid));
			}
			if (flagTexture == null) {
				StartCoroutine(LoadFlagImage(HubManager.Instance.country));
			}
		} 
	}
	
	public override void OnMyGUI () {
		HubManager hubManager = HubManager.Instance;
		if (GUI.Button(firstButtonRect, "Back")) {
			// Back returns to the title scene that matches the current guest or bound state.
			if (HubManager.Instance.IsGuest()) {
				Application.LoadLevel("TitleGuestScene");
			} else {
				Application.LoadLevel("TitleUserScene");
			}		
		}
		if (!hubManager.IsGuest()) {
			if (GUI.Button(secondButtonRect, "Show Dialog")) {
				Application.LoadLevel("ShowDialogScene");				
			}
			if (GUI.Button(thirdButtonRect, "Async Request")) {
				Application.LoadLevel("RequestScene");				
			}
			if (GUI.Button(forthButtonRect, "Social Extension")) {
				Application.LoadLevel("SocialScene");				
			}
		}
		if (avatarTexture != null) {
			// These image rects are fixed pixels and are not scaled by CalculateRect.
			GUI.Label(new Rect(100, 100, 100, 100), avatarTexture);
		}
		if (flagTexture != null) {
			GUI.Label(new Rect(100, 220, 120, 100), flagTexture);
		}
	}
	
	IEnumerator LoadFlagImage(string countryCode) {
		string img_path = "http://image.example/hub/resources/flag/"+countryCode+".png";
		if (img_path != null) {
			WWW www = new WWW(img_path);
			// Yielding the WWW waits until the download ends before its texture is read.
			yield return www;
			flagTexture = www.texture;
		}
	}
	
	IEnumerator LoadAvtarImage(string uid) {
		string img_path = "http://test.hub.example/user/" + uid +"/picture";
		WWW www = new WWW(img_path);
		yield return www;
		avatarTexture = www.texture;
	}
}
