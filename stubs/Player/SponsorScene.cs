// Stand-in for the content of the sponsor sub-scene (what its Unity scene holds): the sponsor screen, which hides
// itself as it wakes, with its mission popup and its sponsor change popup.
using UnityEngine;

public static partial class Program
{
	static void RegisterMissionScenes()
	{
		// The change popup is in the scene, out of sight until its body slides in; the popups' sliding bodies
		// close one popup and then open the other.
		PlayerLoop.ActiveFields["SponsorMissionUI.m_ChangePopup"] = true;
		PlayerLoop.ActiveFields["SponsorMissionPopup.PopupTwPos"] = true;
		PlayerLoop.ActiveFields["SponsorChangePopup.PopupTwPos"] = true;
		// The mission popup and its lists wake with the scene, before the screen hides itself (the sub-scene,
		// whose OnLoad shows the screen, wakes after them).
		SubSceneContent["sponsor"] = root =>
		{
			Transform screen = root.Find("m_SponsorMissionUI");
			screen.Find("m_MissionPopup").gameObject.AddComponent<SponsorMissionPopup>();
			SponsorMissionUI ui = screen.gameObject.AddComponent<SponsorMissionUI>();
			ui.m_ChangePopup.gameObject.AddComponent<SponsorChangePopup>();
		};
	}
}
