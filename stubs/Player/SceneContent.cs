// Stand-in for the Unity scenes' and prefabs' content that the engine stand-in's placeholders can't guess: how many
// elements a serialized array or list holds (as many as the enum, constant or data that the code indexes it by),
// which objects start hidden, the class that a field of an abstract type holds, the scripts that only the code adds
// (states), the checkboxes of the option popup and of the first start's server pick, the league list's mode radios and
// the team preview's team boxes.
using System.Linq;
using UnityEngine;

public static partial class Program
{
	static void RegisterSceneContent()
	{
		PlayerLoop.Concrete[typeof(UITweener)] = typeof(TweenPosition);
		// The battle's and its clips' state machines add and remove their states on the managers' objects.
		PlayerLoop.RunTimeOnly.Add(typeof(BattleState));
		PlayerLoop.RunTimeOnly.Add(typeof(BattleSWFState));
		foreach (var entry in new (string, int)[]
		{
			("MenuMain.arHeroinAtlas", 2),                  // eHeroinAtlas
			("MenuMain.MainBackgroundSprs", 1),
			("MainBackground.m_ContentObjs", (int)eMAINPAGE.MAX),
			("ShopSubMenu.m_ContentTwList", 1),
			("ShopSubMenu.m_BuyCashPageComeOutObjList", 1),
			("CardManageSubMenu.m_ContentTwList", 1),
			("MailPanel.m_ComeOutObjList", 1),
			("FriendListPanel.m_ComeOutObjList", 1),
			("CollectionPanel.m_ComeOutObjList", 1),
			("AllStarRoomPanel.m_ComeOutObjList", 1),
			("RarityStarsBehaviour.m_SmallStars", 5),      // up to four silver stars, or a gold one and four more
			("InvitePageBehaviour.m_RewardContentList", 3), // the Vevents rows with a count
			("InvitePageBehaviour.m_FacebookFriendContentList", 5),
			("CollectionListItem.m_Characters", 7),         // Collection.ColPlayerInfoList
			("MsgBoxRewardBehaviour.m_RewardListItems", 4), // 보상 리스트(4개)
			("MatchRankingPopup.m_arRankObjList", 4),      // the player and a league's three other teams
			("CListTweenPosition.TwPosList", 3),           // the result's MVP banner: in, flash, out
			("BattleClearCardContentsPanel.m_FWList", 3),   // a team's cards by line, as TeamFormation holds them
			("BattleClearCardContentsPanel.m_MFList", 3),
			("BattleClearCardContentsPanel.m_DFList", 3),
			("BattleClearCardContentsPanel.m_GKList", 1),
			// MsgBoxManager's CardInfoPopup, as in the CardManage sub-scene
			("LimitBreakInfoBehaviour.m_LimitBreakPoints", 5), // NumValCalculator.MaxLimitBreakCnt
			("BasicStatDisplayBehaviour.m_GuideGauges", 1), // the gauge of the stat at the card's highest level
			("CardInfoPopup.m_SpiritStoneSlotList", 4),    // BasicCard.iItemID
			("CardInfoPopup.m_SpecializeSlots", 4),        // BasicCard.iPassiveLv
			("MsgBoxYN_BuyBeginnerPackage.m_RewardObjList", 4),
			("MsgBoxOpenGiftBoxBehaviour.m_RewardObjList", 5),   // SC_UpdateGiftBox's day of rewards
		})
			PlayerLoop.ListLengths[entry.Item1] = entry.Item2;
		// A gift box slot shows the next box (NONE, with its button) or the reward of an opened one, by reward type.
		PlayerLoop.ListChildren["MsgBoxOpenGiftBoxBehaviour.m_RewardObjList"] = new[] { "NONE/OpenBtn", "GOLD", "GP", "CASH", "ITEM", "CARD" };
		// A beginner package slot shows its reward by type.
		PlayerLoop.ListChildren["MsgBoxYN_BuyBeginnerPackage.m_RewardObjList"] = new[] { "GOLD", "GP", "CASH", "ITEM", "CARD", "FP", "STAMINA", "BP", "TICKET", "CARDBOX", "ITEMBOX" }
			.Select(type => "Reward/" + type).ToArray();
		foreach (string field in new[] { "MenuMain.CardManageSubMenu", "ShopSubMenu.m_CategoryListObj" })
			PlayerLoop.ActiveFields[field] = false;
		// The option popup's body (its version label under it) is in sight while the popup is; its tween closes the popup.
		PlayerLoop.ActiveFields["OptionInfoPopup.m_TwPosPopup"] = true;
		// The team preview's two team boxes: a radio group, the player's team checked as the view wakes.
		PlayerLoop.Content[typeof(MainBattleTeamFormationView)] = view =>
			Radios(view.transform, ((MainBattleTeamFormationView)view).m_BtnCheckUserTeam, ((MainBattleTeamFormationView)view).m_BtnCheckRivalTeam);
		// A flashing label (the rank-up popup's new values) flashes itself.
		PlayerLoop.Content[typeof(CLabelColorAlphaFlash)] = flash => ((CLabelColorAlphaFlash)flash).m_LabelAlpha = flash.GetComponent<UILabel>();
	}

	// The option popup, which shows and hides itself (m_Parent); its language and server items: each holds its name and
	// checkbox, a radio group on each tab, unchecked until the popup checks the current one, each change told to the popup
	// (OnActivateLang, OnActivateServer).
	static void OptionPopupContent(OptionInfoPopup popup)
	{
		Object.DestroyImmediate(popup.m_Parent);
		popup.m_Parent = popup.gameObject;
		foreach (var (items, tab, function) in new[] { (popup.LangItemList, popup.m_TabLanguage, "OnActivateLang"), (popup.ServerList, popup.m_TabServer, "OnActivateServer") })
			foreach (GameObject item in items)
			{
				item.transform.parent = tab.transform;
				item.transform.Find("Label").gameObject.AddComponent<UILabel>();
				UICheckbox box = item.transform.Find("Checkbox").gameObject.AddComponent<UICheckbox>();
				box.isChecked = false;
				box.radioButtonRoot = tab.transform;
				box.eventReceiver = popup.gameObject;
				box.functionName = function;
			}
	}

	// The first start's server pick (MsgBoxOptionSelect): each item its name and checkbox, a radio group, each change
	// told to the box (OnActivateOption).
	static void OptionSelectContent(MsgBoxOptionSelect select)
	{
		foreach (GameObject item in select.OptionItemList)
		{
			item.transform.Find("Label").gameObject.AddComponent<UILabel>();
			UICheckbox box = item.transform.Find("Checkbox").gameObject.AddComponent<UICheckbox>();
			box.isChecked = false;
			box.radioButtonRoot = select.transform;
			box.eventReceiver = select.gameObject;
			box.functionName = "OnActivateOption";
		}
	}

	// The league list's header (GameListInfo): its normal and challenge mode radios (MatchButtonInfoNORMAL listens to
	// them), a radio group unchecked until it checks the current mode.
	static void LeagueListContent(GameList list)
	{
		MatchButtonInfoNORMAL modes = list.GameListInfoObject.GetComponent<GameListInfo>().m_Content.transform.Find("UnLockGroup/GroupNORMAL").gameObject.AddComponent<MatchButtonInfoNORMAL>();
		modes.m_IsGameListInfo = true;
		foreach (UICheckbox radio in new[] { modes.m_NormalModeRadioBtn, modes.m_ChallengeModeRadioBtn })
		{
			radio.isChecked = false;
			radio.radioButtonRoot = modes.transform;
		}
	}
}
