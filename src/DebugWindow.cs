/*
 * Keeps one shared debug text and draws it as a scrolling black box in the lower part of the
 * screen. Awake keeps the first instance across scene loads and builds the background texture.
 * FrizzleMonoBehaviour calls DrawDebugWindow from its OnGUI.
 */
using UnityEngine;

public class DebugWindow : MonoBehaviour {

	/// <summary>
	/// Static, so all instances share it; PushDebugMessage puts the newest message first.
	/// </summary>
	public static string debugString;
	private static DebugWindow _instance = null;
	public static DebugWindow Instance
	{		
		get {
			if( _instance == null ) {
				// Looked up lazily, so Instance can be used before this object's Awake has run.
				_instance = FindObjectOfType( typeof(DebugWindow) ) as DebugWindow;
			}			
			return _instance;
		}
	}

	public void PushDebugMessage(string debugMessage) {
		debugString = debugMessage + "\n" + debugString;
	}
	
	public void SetDebugMessage(string debugMessage) {
		debugString = debugMessage;
	}
	
	private GUIStyle debugWindowGUIStyle;
	private Texture2D texture;
	private Rect debugWindowRect;
	Vector2 scrollViewPosition = new Vector2(0, 0);
	
	public void DrawDebugWindow () {		
		// Built inside the call because GUI.skin is only available during OnGUI.
		debugWindowGUIStyle = new GUIStyle(GUI.skin.box);
		debugWindowGUIStyle.fontSize = 20;
		debugWindowGUIStyle.alignment = TextAnchor.UpperLeft;
		debugWindowGUIStyle.stretchWidth = false;
		debugWindowGUIStyle.normal.background = texture;
		
		// The content box is at least 80% of screen width and 30% of screen height. On a 1000x600
		// screen, a 300x50 text gets an 800x180 box inside an 850x180 view, so only larger text
		// scrolls.
		Vector2 size = debugWindowGUIStyle.CalcSize(new GUIContent(debugString));
		if (size.x < Screen.width * 0.8f) {
			size.x = Screen.width * 0.8f;
		}
		if (size.y < Screen.height * 0.3f) {
			size.y = Screen.height * 0.3f;	
		}
		Rect debugWindowBox = new Rect(0, 0, size.x, size.y);
		scrollViewPosition = GUI.BeginScrollView(new Rect(Screen.width * 0.1f, Screen.height * 0.6f, Screen.width * 0.85f, Screen.height * 0.3f),scrollViewPosition, debugWindowBox);
		GUI.Box(debugWindowBox, debugString, debugWindowGUIStyle);
		GUI.EndScrollView();
	}
		
	// Use this for initialization
	void Awake () {
		if(_instance == null) {
			_instance = this;			
			DontDestroyOnLoad(this.gameObject);
		} else if(_instance != this){
			Destroy(this);
			return;
		}
		
		// Sized from the screen at Awake, filled black pixel by pixel, then uploaded by Apply.
		texture = new Texture2D((int)(Screen.width * 0.8f), (int)(Screen.height * 0.3f));
		for (int y = 0;  y < texture.height; ++y) {
			for (int x = 0; x < texture.width; ++ x) {
				texture.SetPixel(x, y, Color.black);							
			}
		}
		
		texture.Apply();
	}
}
