/*
 * Base class for screens. Awake fetches the shared debug window and progress view and creates a
 * centered header text. OnGUI draws the subclass's OnMyGUI, with controls disabled while the
 * interface is blocked, then the debug window, and draws the progress view on top only while
 * blocked.
 */
using UnityEngine;

public class FrizzleMonoBehaviour : MonoBehaviour {
			
	protected DebugWindow debugWindow;
	protected ProgressView progressView;

	public string textHeader;
	
	private bool interfaceBlocked;

	void Awake() {
		debugWindow = DebugWindow.Instance;
		progressView = ProgressView.Instance;
		Debug.Log("MonoBehaviour Awake() progressView : " + progressView.ToString());
		GameObject gameObjectTextHeader = new GameObject("textHeader");
		gameObjectTextHeader.AddComponent(typeof(GUIText));
		GUIText guiText = (GUIText)gameObjectTextHeader.GetComponent(typeof(GUIText));
		guiText.alignment = TextAlignment.Center;
		guiText.anchor = TextAnchor.MiddleCenter;
		gameObjectTextHeader.transform.position = new Vector3(0.5f, 0.95f, 0);
		// textHeader is read once here, so changes after Awake do not reach the header.
		guiText.text = textHeader;
		BlockInterface(false);
	}

	protected void BlockInterface(bool _interfaceBlocked) {
		interfaceBlocked = _interfaceBlocked;
	}
	
	/// <summary>
	/// Turns screen fractions into pixels in place; e.g. x 0.5 on a 1280-wide screen becomes 640.
	/// </summary>
	public void CalculateRect (ref Rect r) {
		r.x *= Screen.width;
		r.y *= Screen.height;
		r.width *= Screen.width;
		r.height *= Screen.height;
	}
	
	public virtual void OnMyGUI() {
	}
	
	void OnGUI () {
		GUI.enabled = !interfaceBlocked;
		OnMyGUI();
		debugWindow.DrawDebugWindow();
		// GUI is re-enabled before the progress view so that view is drawn with controls enabled.
		GUI.enabled = true;
		if (interfaceBlocked) {
			progressView.DrawProgressView();
		}
	}
}
