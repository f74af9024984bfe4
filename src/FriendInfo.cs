/*
 * Holds one friend entry's state, level, card and profile, built either from a card directly or
 * from one of three server records. Each record constructor copies the shared fields through
 * SetBasicInfo, then maps that record's own codes onto FriendState.
 */
using UnityEngine;
using SecureUnity;

public class FriendInfo
{
	public enum FriendState : byte
	{
		NONE = 0,
		ADVENTURER,
		ALREADY_FRIEND,
		REQUEST,
		FIND_TARGET,
		ALREADY_REQUEST,
		VIRTUAL_NORMAL,
		VIRTUAL_HERO,
	}

	FriendState m_State;
	
	public FriendInfo(InvenCard card, FriendState state)
	{
		// Card-only entry with level 1 and an empty nickname; SID, Country and LastPlayTimeMin
		// keep their defaults of 0, null and 0.
		State = state;
		Lv = 1;
		CardInfo = card;
		NickName = string.Empty;
	}

	public FriendInfo(BasicFriendInfo info)
	{
		SetBasicInfo(info.friend_info);

		LastPlayTimeMin = (int)info.last_play_time;
		
		// agree_ck 0 gives REQUEST and 1 gives ALREADY_FRIEND; a friend_type of 0 then overrides
		// either one with ADVENTURER.
		if (info.agree_ck == 0)
			State = FriendInfo.FriendState.REQUEST;
		else if (info.agree_ck == 1)
			State = FriendInfo.FriendState.ALREADY_FRIEND;
		else
			State = FriendInfo.FriendState.NONE;
		
		if (info.friend_type == 0)
			State = FriendInfo.FriendState.ADVENTURER;
	}
	
	public FriendInfo(BasicRecommendFriendInfo info)
	{
		SetBasicInfo(info);
		State = FriendInfo.FriendState.ADVENTURER;
	}

	public FriendInfo(BasicFriendFindInfo info)
	{
		SetBasicInfo(info.friend_info);
		
		// relation values outside 1 to 4 leave State at its default, NONE.
		switch (info.relation)
		{
		case 1:
			State = FriendInfo.FriendState.FIND_TARGET;
			break;
		case 2:
			State = FriendInfo.FriendState.ALREADY_FRIEND;
			break;
		case 3:
			State = FriendInfo.FriendState.ALREADY_REQUEST;
			break;
		case 4:
			State = FriendInfo.FriendState.REQUEST;
			break;
		}
	}

	public FriendState State
	{
		get { return m_State; }
		set { m_State = value; }
	}

	public int SID { get; private set; }
	public int Lv { get; private set; }
	public InvenCard CardInfo { get; private set; }
	public string Country { get; private set; }
	public string NickName { get; private set; }
	public int LastPlayTimeMin { get; private set; }

	void SetBasicInfo(BasicRecommendFriendInfo info)
	{
		Country = Util.GetStringTrimNull(info.country);
		NickName = Util.GetStringTrimNull(info.friend_nickname);
		Lv = info.friend_lv;
		SID = info.friend_sid;

		// The card gets a skill level one lower than the record's, e.g. 3 becomes 2.
		ushort skillLv = (ushort)(info.skill_lv - 1);
		CardInfo = new InvenCard(0, info.card_id, info.card_lv, 0, skillLv ,info.iPOWplusCnt, info.iTECplusCnt, info.iPHYplusCnt, info.iSPDplusCnt, 0, info.iPassiveLv);
	}
}
