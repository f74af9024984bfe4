// Stand-in for NGUI 2.x (UICamera); not NGUI. There is no screen and no raycast: the player names the
// object it touches, and Press/Release/Tap (stand-in only) send the events that NGUI's camera sends to it:
// OnPress(true), then OnPress(false) and, unless the touch's click was called off, OnClick.
// An inactive object, or one with a disabled UIButton, takes no touch. mainCamera is the Camera of the first
// UICamera (scene builders add one where the game needs it).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public GameObject pressed;
		public GameObject current;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	static readonly List<UICamera> s_List = new List<UICamera>();
	static GameObject s_Pressed;

	// The touch between Press and Release.
	public static MouseOrTouch currentTouch;

	public static Camera mainCamera { get { return s_List.Count > 0 ? s_List[0].GetComponent<Camera>() : null; } }

	void Awake() { s_List.Add(this); }
	void OnDestroy() { s_List.Remove(this); }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	public static bool CanTouch(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton button = NGUITools.Find<UIButton>(go);
		return button == null || button.isEnabled;
	}

	// Stand-in only: a finger goes down on go. False when go takes no touch.
	public static bool Press(GameObject go)
	{
		if (!CanTouch(go)) return false;
		currentTouch = new MouseOrTouch { pressed = go, current = go };
		s_Pressed = go;
		Notify(go, "OnPress", true);
		return true;
	}

	// Stand-in only: the finger comes up where it went down.
	public static void Release()
	{
		MouseOrTouch touch = currentTouch;
		GameObject go = s_Pressed;
		currentTouch = null;
		s_Pressed = null;
		if (touch == null) return;
		Notify(go, "OnPress", false);
		if (touch.pressed == go && touch.clickNotification != ClickNotification.None) Notify(go, "OnClick", null);
	}

	// Stand-in only: Press then Release.
	public static bool Tap(GameObject go)
	{
		if (!Press(go)) return false;
		Release();
		return true;
	}
}
