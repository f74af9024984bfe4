// Stand-in for the content of the other modes' screens (what their Unity scenes and prefabs hold): the all-star
// room rows and the all-star sub-scene's formation slots.
using UnityEngine;

public static partial class Program
{
	static void RegisterModeContent()
	{
		foreach (var entry in new (string, int)[]
		{
			("MenuAllStarRoomListItem.m_JoinSlots", 10),   // the raid team's ten positions
			("AllStarRoomPanel.m_TwAlphaObjList", 1),
		})
			PlayerLoop.ListLengths[entry.Item1] = entry.Item2;
		PlayerLoop.RegisterScene("allstar", () =>
		{
			SubScene_AllStar scene = PlayerLoop.CreatePlaceholder("SubScene_AllStar").AddComponent<SubScene_AllStar>();
			// The formation's slots, named by line and index as AllStarFormation finds them.
			Transform slots = scene.m_AllStarRoomPanel.m_Formation.m_FormationParentObj.transform;
			foreach (eChPosition pos in new[] { eChPosition.FW, eChPosition.MF, eChPosition.DF, eChPosition.GK })
				for (int i = 0; i < (pos == eChPosition.GK ? 1 : 3); i++)
				{
					FormationUIContent slot = slots.Find(pos.ToString() + i).GetComponent<FormationUIContent>();
					slot.m_Position = pos;
					slot.m_Index = i;
				}
		});
	}
}
