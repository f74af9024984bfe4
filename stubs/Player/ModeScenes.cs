// Stand-in for the content of the other modes' screens (what their Unity scenes and prefabs hold): the all-star
// room rows and the all-star sub-scene's formation slots, the colosseum's ranking rows and season reward popup, the
// league page on the pvp sub-scene's root and its popups, the transfer market's slot cost.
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
		// The league page on the pvp sub-scene's root, where its reward popup's reset looks for it; its popups' parent
		// in sight, the ranking's and the reward table's rows.
		SubSceneContent["pvp"] = root => root.gameObject.AddComponent<GameListLEAGUEInfo>();
		PlayerLoop.Content[typeof(SubScene_PVP)] = scene => ((SubScene_PVP)scene).PVPLeagueInfo = scene.GetComponent<GameListLEAGUEInfo>();
		PlayerLoop.ActiveFields["GameListLEAGUEInfo.ParentPopup"] = true;
		PlayerLoop.Content[typeof(GameListLEAGUEInfo)] = info => LeagueContent((GameListLEAGUEInfo)info);
		// The crystals that opening a slot costs, as the server charges them.
		SubSceneContent["transfer_market"] = root => root.Find("m_TransferMarketPanel").gameObject.AddComponent<TransferMarketPanel>().m_OpenSlotCost = 10;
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

	// The colosseum's page: the five rows of a ranking page; the season reward popup, a row for each of the six CRewards rows.
	static void ColosseumContent(GameListCOLOSSEUM list)
	{
		Transform ranking = list.GameListObject.GetComponent<GameListColosseumInfo>().ParentRanking;
		for (int i = 0; i < 5; i++)
			ranking.Find("RankingItems/Item" + i + "/ColosseumRankItem");
		Transform rewards = list.SeasonRewardPopup.transform;
		for (int i = 0; i < 6; i++)
			rewards.Find("InfoItem/Item" + i + "/ColosseumRewardInfoItem");
		rewards.gameObject.AddComponent<ColosseumRewardPopup>();
	}

	// The league page's prefabs: the ranking popup with the five rows of a page, and the reward table's popup with a row
	// for each league (ePVPLEAGUE), which its script fills.
	static void LeagueContent(GameListLEAGUEInfo info)
	{
		Transform ranking = info.PrefabRankingPopup.AddComponent<CPVPRankingPopup>().ParentRankItems;
		for (int i = 0; i < 5; i++)
			ranking.Find("Item" + i + "/PVPRankItem");
		Transform rewards = info.PrefabRewardInfoPopup.AddComponent<CPVPRewardInfoPopup>().transform;
		for (int i = 0; i < (int)ePVPLEAGUE.MAX; i++)
			rewards.Find("Items/Item" + i + "/PVPRewardInfoItem");
	}
}
