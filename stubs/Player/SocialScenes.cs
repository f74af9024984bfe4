// Stand-in for the Unity player: the content of the friend, mail, collection and profile sub-scenes that the
// engine stand-in's placeholders can't guess (list rows, tab groups, the row prefabs, the play groups' classes).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	// Built under a sub-scene's root before its SubScene component wakes (which opens the panel at once).
	static readonly Dictionary<string, Action<Transform>> SubSceneContent = new Dictionary<string, Action<Transform>>
	{
		{ "friend", root => FriendPanel(root.Find("m_FriendListPanel")) },
		{ "mail", root => MailPanel(root.Find("m_MailPanel")) },
		{ "collection", root => CollectionPanel(root.Find("m_CollectionPanel")) },
		{ "profile", root => ProfilePopup(root.Find("m_ProfileInfoPopup")) },
	};

	// Tab buttons of one radio group under root, none checked until the panel checks one.
	static void Radios(Transform root, params UICheckbox[] buttons)
	{
		foreach (UICheckbox button in buttons)
		{
			button.radioButtonRoot = root;
			button.startsChecked = false;
		}
	}

	// A list's grid: only the rows that the scene or the code puts there.
	static Transform Grid(Transform parent, string name)
	{
		GameObject grid = new GameObject(name);
		grid.transform.parent = parent;
		grid.AddComponent<UIGrid>();
		return grid.transform;
	}

	// A row prefab of the scene (not in the scene itself), with the children its script looks for by name.
	static GameObject Prefab<T>(string name, Action<Transform> content) where T : Component
	{
		GameObject prefab = (GameObject)Resources.Load("Prefab/Main/" + name);
		content(prefab.transform);
		prefab.AddComponent<T>();
		return prefab;
	}

	// Five friend rows; the tab group.
	static void FriendPanel(Transform t)
	{
		Transform grid = Grid(t, "m_Grid");
		for (int i = 0; i < 5; i++)
		{
			Transform row = PlayerLoop.CreatePlaceholder("Item" + i).transform;
			row.parent = grid;
			FriendListItem(row);
			row.gameObject.AddComponent<MenuFriendListItem>();
		}
		FriendListPanel panel = t.gameObject.AddComponent<FriendListPanel>();
		Radios(t, panel.m_FriendListRadioBtn, panel.m_FriendReqRadioBtn, panel.m_FriendFindRadioBtn, panel.m_FriendInviteRadioBtn);
	}

	// A friend row: the extra info for each panel state, under MANAGEMENT one for each friend state (the buttons
	// of that state); the rarity stars named by index.
	static void FriendListItem(Transform row)
	{
		foreach (string state in Enum.GetNames(typeof(FriendListPanel.FriendListState)))
			row.Find("m_AdditionalInfoObj/" + state);
		foreach (string state in Enum.GetNames(typeof(FriendInfo.FriendState)))
			row.Find("m_AdditionalInfoObj/MANAGEMENT/" + state);
		for (int i = 0; i < 7; i++)
			row.Find("m_RarityStarObj/" + i);
	}

	// The read tab (rows from the MailListItem prefab, a child per reward type but NONE) and the write tab, both hidden
	// until their radio button opens them.
	static void MailPanel(Transform t)
	{
		Transform read = t.Find("m_ReadMailTab"), write = t.Find("m_WriteMailTab");
		read.gameObject.SetActive(false);
		write.gameObject.SetActive(false);
		Grid(read, "m_Grid");
		read.gameObject.AddComponent<Mail_ReadTab>().m_MailListItemPrefab = Prefab<MailListItem>("MailListItem", item =>
		{
			foreach (string type in Enum.GetNames(typeof(eRewardType))[1..])
				item.Find("m_RewardObj/" + type);
		});
		write.gameObject.AddComponent<Mail_WriteTab>();
		MailPanel panel = t.gameObject.AddComponent<MailPanel>();
		Radios(t, panel.m_ReadMailRadioBtn, panel.m_WriteMailRadioBtn);
	}

	// The element tabs and the CollectionListItem prefab.
	static void CollectionPanel(Transform t)
	{
		Grid(t, "m_Grid");
		CollectionPanel panel = t.gameObject.AddComponent<CollectionPanel>();
		panel.m_CollectionListItemPrefab = Prefab<CollectionListItem>("CollectionListItem", item => { });
		Radios(t, panel.m_FireRadioBtn, panel.m_WindRadioBtn, panel.m_ElectricRadioBtn, panel.m_LightRadioBtn, panel.m_DarknessRadioBtn, panel.m_SpecialRadioBtn);
	}

	// The popup (its own parent object), the player's row, and the five play groups.
	static void ProfilePopup(Transform t)
	{
		Type[] groups = { typeof(ProfilePlayEconomy), typeof(ProfilePlayGeneral), typeof(ProfilePlayCard), typeof(ProfilePlayColosseum), typeof(ProfilePlayInteraction) };
		for (int i = 0; i < groups.Length; i++)
			t.Find("m_CPlay/arProfilePlay" + i).gameObject.AddComponent(groups[i]);
		FriendListItem(t.Find("ProfileItemInfo"));
		t.gameObject.AddComponent<ProfileInfoPopup>().m_ParentPopup = t.gameObject;
	}
}
