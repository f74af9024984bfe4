// Stand-in for the content of the CardManage sub-scene (what its Unity scene holds): the four tabs with their
// slots, the card list that they share with its page of cards, the popups that they share, the tab buttons.
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	// The lengths of the card screens' lists, in this scene and in the main scene's card popups.
	static void RegisterCardManageContent()
	{
		foreach (var entry in new (string, int)[]
		{
			("CardListUI.m_CardContentList", 15),
			("FormationTap.m_TeamIdxSpots", 5),            // the five teams
			("EnchantTap.m_MatContentList", 8),            // CS_Enchant.resource_card
			("EnchantBasePerfomBehaviour.m_1stTweeners", 1), // the base's effect after the enchant: a tween, then a sprite clip
			("EnchantBasePerfomBehaviour.m_2ndEffects", 1),
			("EvolutionTap.m_MatContentList", 4),          // CS_Evolution.material_card_handle
			("SellTap.m_ContentList", 12),                 // CS_SellCard.sell_card_handle
			("BasicStatDisplayBehaviour.m_GuideGauges", 1), // the gauge of the stat at the card's highest level
			("LimitBreakInfoBehaviour.m_LimitBreakPoints", 5), // NumValCalculator.MaxLimitBreakCnt
			("CardInfoPopup.m_SpiritStoneSlotList", 4),    // BasicCard.iItemID
			("CardInfoPopup.m_SpecializeSlots", 4),        // BasicCard.iPassiveLv
			("SpecializePopupBehaviour.m_Slots", 4),
			("SpecializePopupBehaviour.m_PlusBtns", 4),
			("SpiritStonePopup.m_StoneContentList", 12),   // a page of stones
			("SpiritStonePopup.m_SlotSkillObjList", 3),    // Item.It_Skill_ids
			("SpiritStonePopup.m_SelectedStoneSkillObjList", 3),
			("MsgBoxSpiritStoneLimitOver.m_BtnList", 1),   // its one button (OK)
			("MsgBoxSpiritStoneLimitOver.m_BtnLabelList", 1),
		})
			PlayerLoop.ListLengths[entry.Item1] = entry.Item2;
		// The shared card list's rows send their click, with the row, to the list wherever it stands.
		PlayerLoop.Content[typeof(CardListUI)] = list =>
		{
			foreach (CardListUIContent content in ((CardListUI)list).m_CardContentList)
				content.GetComponent<UIButtonMessage>().functionName = "OnClickContent";
		};
	}

	static void BuildCardManageScene()
	{
		SubScene_CardManage scene = Root<SubScene_CardManage>("SubScene_CardManage");
		CardManageMain main = scene.m_CardManageMain;
		main.name = "CardManagePanel";
		CardListUI list = main.m_CardListUI;
		// The cards sit in the grid of the list's scroll panel (where the tutorial's steps look for them), a page in
		// rows of five.
		list.m_ScrollPanel.name = "ScrollPanel";
		UIGrid grid = list.m_ScrollPanel.transform.Find("Grid").gameObject.AddComponent<UIGrid>();
		grid.maxPerLine = 5;
		foreach (CardListUIContent content in list.m_CardContentList)
			content.transform.parent = grid.transform;
		// The element filters: a radio group on the list, All chosen; the sort options, named by their category.
		foreach (var filter in new[] { (list.m_AllFilterBtn, "All"), (list.m_FireFilterBtn, "Fire"), (list.m_WindFilterBtn, "Wind"),
			(list.m_ElectricFilterBtn, "Electric"), (list.m_LightFilterBtn, "Light"), (list.m_DarknessFilterBtn, "Darkness"), (list.m_MnFilterBtn, "Mn") })
		{
			filter.Item1.radioButtonRoot = list.transform;
			filter.Item1.eventReceiver = list.gameObject;
			filter.Item1.functionName = "OnActivate" + filter.Item2 + "FilterBtn";
			filter.Item1.startsChecked = filter.Item2 == "All";
		}
		foreach (CardListUI.eSortCategory category in System.Enum.GetValues(typeof(CardListUI.eSortCategory)))
		{
			UIButtonMessage option = list.m_SortOptionListObj.transform.Find("ListBox/" + category).GetComponent<UIButtonMessage>();
			option.target = list.gameObject;
			option.functionName = "OnClickSortOptionBtn";
		}
		list.m_SortOptionListObj.SetActive(false);
		// The tab buttons: a radio group that starts with no tab chosen.
		foreach (UICheckbox tab in new[] { main.m_FormationRadioBtn, main.m_EnchantRadioBtn, main.m_EvolutionRadioBtn, main.m_SellRadioBtn })
		{
			tab.radioButtonRoot = main.transform;
			tab.startsChecked = false;
		}
		CardManagePopupUI popup = main.transform.Find("m_CardManagePopupUI").GetComponent<CardManagePopupUI>();
		popup.m_CardListUI = Shared(popup.m_CardListUI, list);
		popup.gameObject.SetActive(false);

		FormationTap formation = main.m_FormationTap.gameObject.AddComponent<FormationTap>();
		formation.m_CardListUI = Shared(formation.m_CardListUI, list);
		formation.m_CardManagePopupUI = Shared(formation.m_CardManagePopupUI, popup);
		formation.m_TeamObjList = new List<GameObject>();
		for (int team = 1; team <= 5; team++)
		{
			Transform teamObj = formation.m_Grid.transform.Find(team.ToString());
			formation.m_TeamObjList.Add(teamObj.gameObject);
			foreach (eChPosition pos in new[] { eChPosition.FW, eChPosition.MF, eChPosition.DF, eChPosition.GK, eChPosition.PVP })
				for (int i = 0; i < (pos == eChPosition.GK || pos == eChPosition.PVP ? 1 : 3); i++)
				{
					FormationUIContent slot = teamObj.Find(pos.ToString() + i).GetComponent<FormationUIContent>();
					slot.m_Position = pos;
					slot.m_Index = i;
					slot.m_FocusOnObj.SetActive(false);
					UIButtonMessage click = slot.GetComponent<UIButtonMessage>();
					click.target = formation.gameObject;
					click.functionName = "OnClickContent";
				}
		}

		EnchantTap enchant = main.m_EnchantTap.gameObject.AddComponent<EnchantTap>();
		enchant.m_CardListUI = Shared(enchant.m_CardListUI, list);
		enchant.m_CardManagePopupUI = Shared(enchant.m_CardManagePopupUI, popup);
		// The base's effect waits for the enchant's answer.
		enchant.m_BaseEnchantEffects.m_1stTweeners[0].enabled = false;

		// The evolution clip's behaviour starts before the tab that reads its root (the project's script order).
		main.m_EvolutionTap.transform.Find("m_EvolutionSwf").gameObject.AddComponent<BasePumpkinBehaviour>();
		EvolutionTap evolution = main.m_EvolutionTap.gameObject.AddComponent<EvolutionTap>();
		evolution.m_CardListUI = Shared(evolution.m_CardListUI, list);
		evolution.m_CardManagePopupUI = Shared(evolution.m_CardManagePopupUI, popup);

		SellTap sell = main.m_SellTap.gameObject.AddComponent<SellTap>();
		sell.m_CardListUI = Shared(sell.m_CardListUI, list);
		GoldGpDisplay(sell.m_GetGoldGpDisplay);

		foreach (TabPageBehaviour page in new[] { main.m_FormationTap, main.m_EnchantTap, main.m_EvolutionTap, main.m_SellTap })
			page.gameObject.SetActive(false);
	}

	// The main scene's card popup: the objects that its scripts tell apart by their names (the specialisation's
	// plus buttons, the card's rarity stars and the spirit stone list's cells, named by their index), and the
	// spirit stone slots' popup with its evolve button, its voice warning; and the reward popup's slots, each with the
	// child of the card and of the stone reward types that RewardListItem shows.
	static MsgBoxManager CardPopupContent(MsgBoxManager boxes)
	{
		CardInfoPopup info = boxes.CardInfoPopup;
		foreach (SpiritStoneSlotBehaviour slot in info.m_SpiritStoneSlotList)
		{
			slot.m_Parent = info;
			slot.GetComponent<UIButtonMessage>().functionName = "OnClickSlot";
		}
		MentSoundPopup(info.PrefabMentSoundPopup);
		SpiritStonePopup stones = info.m_SpiritStonePopup;
		GoldGpDisplay(stones.m_GetGoldGpDisplay);
		UIButtonMessage evolve = stones.m_EvolutionBtnObj.GetComponent<UIButtonMessage>();
		evolve.target = stones.gameObject;
		evolve.functionName = "OnClickEvolutionBtn";
		for (int i = 0; i < stones.m_StoneContentList.Count; i++)
		{
			stones.m_StoneContentList[i].name = i.ToString();
			UIButtonMessage click = stones.m_StoneContentList[i].GetComponent<UIButtonMessage>();
			click.target = stones.gameObject;
			click.functionName = "OnClickStoneListContent";
		}
		Transform stars = info.m_FullSizeCard.m_RarityStarObj.transform;
		for (int i = 0; i < 7; i++)
			stars.Find(i + "/Eff").GetComponent<UISpriteAnimationInstant>();
		SpecializePopupBehaviour specialize = info.m_SpecializePopup;
		for (int i = 0; i < specialize.m_PlusBtns.Count; i++)
		{
			specialize.m_PlusBtns[i].name = i.ToString();
			UIButtonMessage click = specialize.m_PlusBtns[i].GetComponent<UIButtonMessage>();
			click.target = specialize.gameObject;
			click.functionName = "OnClickPlusBtn";
		}
		// Its message boxes are the card popup's (it hides itself before the answer that opens them).
		specialize.m_MsgBoxYN = Shared(specialize.m_MsgBoxYN, info.m_MsgBoxYN);
		specialize.m_MsgBoxNotice = Shared(specialize.m_MsgBoxNotice, info.m_MsgBoxNotice);
		foreach (RewardListItem item in boxes.MsgBoxReward.m_RewardListItems)
		{
			item.m_ContentObj.transform.Find(eRewardType.CARD.ToString()).gameObject.AddComponent<CardRewardBehaviour>();
			item.m_ContentObj.transform.Find(eRewardType.ITEM.ToString()).gameObject.AddComponent<ITEMRewardBehaviour>();
		}
		return boxes;
	}

	// The gold and GP display: hidden until opened, with the tween that closes it.
	static void GoldGpDisplay(GetGoldGpDisplayBehaviour display)
	{
		display.gameObject.AddComponent<TweenScale>();
		display.gameObject.SetActive(false);
	}

	// A reference to content that the scene shares between scripts, in place of the blank child made for the field.
	static T Shared<T>(T blank, T shared) where T : Component
	{
		if (blank != null && blank != shared)
			Object.DestroyImmediate(blank.gameObject);
		return shared;
	}
}
