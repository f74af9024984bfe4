// Stand-in for the content of the other modes' screens (what their Unity scenes and prefabs hold): the all-star
// room rows and the all-star sub-scene's card list.
using UnityEngine;

public static partial class Program
{
	static void RegisterModeContent()
	{
		foreach (var entry in new (string, int)[]
		{
			("MenuAllStarRoomListItem.m_JoinSlots", 10),   // the raid team's ten positions
			("CardListUI.m_CardContentList", 15),          // a page of cards, as in the card screens
			("AllStarRoomPanel.m_TwAlphaObjList", 1),
		})
			PlayerLoop.ListLengths[entry.Item1] = entry.Item2;
	}
}
