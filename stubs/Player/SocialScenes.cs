// Stand-in for the Unity player: the content of the friend, mail, collection and profile sub-scenes (list rows,
// tabs, the prefabs and lists their scripts' serialized fields hold), which the scenes would hold.
using System;
using System.Collections.Generic;
using System.Linq;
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

	static T Add<T>(Transform parent, string path) where T : Component
	{
		return parent.Find(path).gameObject.AddComponent<T>();
	}

	// count objects below parent named prefix0, prefix1, ..., each given component T.
	static List<T> Rows<T>(Transform parent, string prefix, int count, Action<Transform> content = null) where T : Component
	{
		return Enumerable.Range(0, count).Select(i =>
		{
			Transform row = parent.Find(prefix + i);
			content?.Invoke(row);
			return row.gameObject.AddComponent<T>();
		}).ToList();
	}

	// A tab page, hidden until its radio button shows it.
	static Transform Tab(Transform parent, string name)
	{
		Transform tab = parent.Find(name);
		tab.gameObject.SetActive(false);
		tab.gameObject.AddComponent<TabPageBehaviour>();
		return tab;
	}

	// Tab buttons of one radio group under root, none checked until the panel checks one.
	static void Radios(Transform root, params UICheckbox[] buttons)
	{
		foreach (UICheckbox button in buttons)
		{
			button.radioButtonRoot = root;
			button.startsChecked = false;
		}
	}

	// A prefab of the scene: its children and component, not in the scene itself.
	static GameObject Prefab<T>(string name, Action<Transform> content) where T : Component
	{
		GameObject prefab = (GameObject)Resources.Load("Prefab/Main/" + name);
		content(prefab.transform);
		prefab.AddComponent<T>();
		return prefab;
	}

	// Five friend rows, the tabs, and the invite page with its three reward slots and five Facebook rows.
	static void FriendPanel(Transform t)
	{
		Rows<MenuFriendListItem>(t.Find("m_Grid"), "Item", 5, FriendListItem);
		Transform invite = t.Find("m_InviteObj");
		invite.gameObject.SetActive(false);
		InvitePageBehaviour page = invite.gameObject.AddComponent<InvitePageBehaviour>();
		page.m_RewardContentList = Enumerable.Range(0, 3).Select(i => invite.Find("m_RewardBox/Reward" + i).gameObject).ToList();
		page.m_FacebookFriendContentList = Rows<FriendInviteContent>(invite.Find("m_FacebookFriendGrid"), "Friend", 5);
		FriendListPanel panel = t.gameObject.AddComponent<FriendListPanel>();
		panel.m_ComeOutObjList = new List<SimpleComeOutBehaviour> { Add<SimpleComeOutBehaviour>(t, "Body") };
		Radios(t, panel.m_FriendListRadioBtn, panel.m_FriendReqRadioBtn, panel.m_FriendFindRadioBtn, panel.m_FriendInviteRadioBtn);
	}

	// A friend row: the extra info for each panel state, and under MANAGEMENT one for each friend state; the
	// rarity stars named by index.
	static void FriendListItem(Transform row)
	{
		foreach (string state in Enum.GetNames(typeof(FriendListPanel.FriendListState)))
			row.Find("m_AdditionalInfoObj/" + state);
		foreach (string state in Enum.GetNames(typeof(FriendInfo.FriendState)))
			row.Find("m_AdditionalInfoObj/MANAGEMENT/" + state);
		for (int i = 0; i < 7; i++)
			row.Find("m_RarityStarObj/" + i);
	}

	// The read tab (mail rows made from the MailListItem prefab, a child per reward type) and the write tab.
	static void MailPanel(Transform t)
	{
		Transform read = Tab(t, "m_ReadMailTab");
		Mail_ReadTab tab = read.gameObject.AddComponent<Mail_ReadTab>();
		tab.m_MailListItemPrefab = Prefab<MailListItem>("MailListItem", item =>
		{
			foreach (string type in Enum.GetNames(typeof(eRewardType)))
				item.Find("m_RewardObj/" + type);
		});
		Tab(t, "m_WriteMailTab").gameObject.AddComponent<Mail_WriteTab>();
		MailPanel panel = t.gameObject.AddComponent<MailPanel>();
		panel.m_ComeOutObjList = new List<SimpleComeOutBehaviour> { Add<SimpleComeOutBehaviour>(t, "Body") };
		Radios(t, panel.m_ReadMailRadioBtn, panel.m_WriteMailRadioBtn);
	}

	// The element tabs and the CollectionListItem prefab with its seven player slots.
	static void CollectionPanel(Transform t)
	{
		CollectionPanel panel = t.gameObject.AddComponent<CollectionPanel>();
		panel.m_ComeOutObjList = new List<SimpleComeOutBehaviour> { Add<SimpleComeOutBehaviour>(t, "Body") };
		Radios(t, panel.m_FireRadioBtn, panel.m_WindRadioBtn, panel.m_ElectricRadioBtn, panel.m_LightRadioBtn, panel.m_DarknessRadioBtn, panel.m_SpecialRadioBtn);
		GameObject prefab = (GameObject)Resources.Load("Prefab/Main/CollectionListItem");
		List<CollectionListCharacter> characters = Rows<CollectionListCharacter>(prefab.transform, "Player", 7);
		prefab.AddComponent<CollectionListItem>().m_Characters = characters;
		panel.m_CollectionListItemPrefab = prefab;
	}

	// The popup with its five history rows and the five play groups.
	static void ProfilePopup(Transform t)
	{
		ProfileHistory history = Add<ProfileHistory>(t, "m_CHistory");
		history.ar_HistoryItem = Rows<ProfileHistoryItem>(history.transform, "Item", 5).ToArray();
		ProfilePlay play = Add<ProfilePlay>(t, "m_CPlay");
		play.arProfilePlay = new ProfilePlayBase[] { Add<ProfilePlayEconomy>(play.transform, "Economy"), Add<ProfilePlayGeneral>(play.transform, "General"),
			Add<ProfilePlayCard>(play.transform, "Card"), Add<ProfilePlayColosseum>(play.transform, "Colosseum"), Add<ProfilePlayInteraction>(play.transform, "Interaction") };
		FriendListItem(t.Find("ProfileItemInfo"));
		t.gameObject.AddComponent<ProfileInfoPopup>().m_ParentPopup = t.gameObject;
	}
}
