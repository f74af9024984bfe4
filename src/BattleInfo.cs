/*
 * Keeps one battle's shared state, reached through Singleton<BattleInfo>.Instance: both players,
 * the match and chapter, the content and chapter types, team and gain figures, and a five-slot
 * reward table. SetMatchData starts a match and resets the reward IDs, and SetPlayerCards and
 * SetRivalCards fill each side's card list. After the battle, the SetBattleRewardID overloads
 * store rewards, and the Get* readers return them by goal index. InitAllCards empties both card
 * lists.
 */
using System.Collections;

public class BattleInfo : Singleton<BattleInfo>
{
	public eCONTENT m_eContentType;
	public eCHAPTER m_eChapterType;
	private Player m_UserPlayer;
	private Enemy m_RivalPlayer;
	private FriendInfo m_FriendInfo;
	private Match m_BattleMatch;
	private Chapter m_BattleChapter;
	/// <summary>
	/// Four parallel arrays of five slots each: slot i in every array describes the same reward, so
	/// they must be written and read with the same index.
	/// </summary>
	private byte[] m_arRewardType = new byte[5];
	private int[] m_arRewardID = new int[5];
	private byte[] m_arRewardPlusType = new byte[5];
	private byte[] m_arRewardIsNew = new byte[5];

	public Player UserPlayer
	{
		get
		{
			return m_UserPlayer;
		}
		set
		{
			m_UserPlayer = value;
		}
	}

	public Enemy RivalPlayer
	{
		get
		{
			return m_RivalPlayer;
		}
		set
		{
			m_RivalPlayer = value;
		}
	}

	public FriendInfo Friend
	{
		get
		{
			return m_FriendInfo;
		}
		set
		{
			m_FriendInfo = value;
		}
	}

	public Match BattleMatch
	{
		get
		{
			return m_BattleMatch;
		}
		set
		{
			m_BattleMatch = value;
		}
	}

	public Chapter BattleChapter
	{
		get
		{
			return m_BattleChapter;
		}
		set
		{
			m_BattleChapter = value;
		}
	}

	public eHELPCARD m_eHelpCard { get; set; }

	public FriendInfo.FriendState m_eFriendState { get; set; }

	public long AllStarRoomSID { get; set; }

	public int SelectedTeamIdx { get; set; }

	public int ExpTeamGained { get; set; }

	public int GoldGained { get; set; }

	public int RewardCardLv { get; private set; }

	/// <summary>
	/// Creates the user, rival and match up front so callers can use them before SetMatchData;
	/// Friend and BattleChapter stay null until assigned.
	/// </summary>
	public BattleInfo()
	{
		m_UserPlayer = new Player();
		m_RivalPlayer = new Enemy();
		m_BattleMatch = new Match();
		InitRewardID();
	}

	/// <summary>
	/// Gives every slot the same non-zero ID, so GetRewardCardCount reports five until real rewards
	/// are stored.
	/// </summary>
	private void InitRewardID()
	{
		m_arRewardID[0] = 10101;
		m_arRewardID[1] = 10101;
		m_arRewardID[2] = 10101;
		m_arRewardID[3] = 10101;
		m_arRewardID[4] = 10101;
	}

	public void SetMatchData(eCONTENT gameType, eCHAPTER ChapterType, Chapter chapter, Match match)
	{
		m_eContentType = gameType;
		m_BattleMatch = match;
		BattleChapter = chapter;
		m_eChapterType = ChapterType;
		// Resets the reward IDs so IDs from the previous match do not carry into this one; types,
		// plus types and new flags are left as they were.
		InitRewardID();
	}

	public void SetPlayerCards(ArrayList CardList, FormationType type)
	{
		m_UserPlayer.SetCardList(CardList, type);
	}

	public void SetRivalCards(ArrayList CardList, FormationType type)
	{
		m_RivalPlayer.SetCardList(CardList, type);
	}

	public void InitAllCards()
	{
		for (int i = 0; i < m_UserPlayer.m_CardList.Count; i++)
		{
			m_UserPlayer.m_CardList[i] = null;
		}
		m_UserPlayer.m_CardList.Clear();
		for (int j = 0; j < m_RivalPlayer.m_CardList.Count; j++)
		{
			m_RivalPlayer.m_CardList[j] = null;
		}
		m_RivalPlayer.m_CardList.Clear();
	}

	/// <summary>
	/// Copies exactly the first five entries of each array; every source array needs at least five
	/// elements or an IndexOutOfRangeException is thrown.
	/// </summary>
	public void SetBattleRewardID(byte[] arRewardType, int[] arCardID, byte[] arPlusType, byte[] arIsNew, int cardLv)
	{
		m_arRewardType[0] = arRewardType[0];
		m_arRewardType[1] = arRewardType[1];
		m_arRewardType[2] = arRewardType[2];
		m_arRewardType[3] = arRewardType[3];
		m_arRewardType[4] = arRewardType[4];
		m_arRewardID[0] = arCardID[0];
		m_arRewardID[1] = arCardID[1];
		m_arRewardID[2] = arCardID[2];
		m_arRewardID[3] = arCardID[3];
		m_arRewardID[4] = arCardID[4];
		m_arRewardPlusType[0] = arPlusType[0];
		m_arRewardPlusType[1] = arPlusType[1];
		m_arRewardPlusType[2] = arPlusType[2];
		m_arRewardPlusType[3] = arPlusType[3];
		m_arRewardPlusType[4] = arPlusType[4];
		m_arRewardIsNew[0] = arIsNew[0];
		m_arRewardIsNew[1] = arIsNew[1];
		m_arRewardIsNew[2] = arIsNew[2];
		m_arRewardIsNew[3] = arIsNew[3];
		m_arRewardIsNew[4] = arIsNew[4];
		RewardCardLv = cardLv;
	}

	/// <summary>
	/// Writes one slot, so index must be 0 to 4; RewardCardLv is shared by all slots and the last
	/// call's level wins.
	/// </summary>
	public void SetBattleRewardID(int index, byte type, int id, byte plustype, byte isnew, int level)
	{
		m_arRewardType[index] = type;
		m_arRewardID[index] = id;
		m_arRewardPlusType[index] = plustype;
		m_arRewardIsNew[index] = isnew;
		RewardCardLv = level;
	}

	public void DebugBattleRewardId()
	{
		UnityEngine.Debug.Log("DebugBattleRewardId");
		for (int i = 0; i < m_arRewardID.Length; i++)
		{
			UnityEngine.Debug.Log(m_arRewardID[i]);
		}
	}

	public byte GetRewardType(int GoalIndex)
	{
		// Indexes past the end fall back to the last slot: GoalIndex 7 returns slot 4.
		if (GoalIndex > m_arRewardType.Length - 1)
		{
			return m_arRewardType[m_arRewardType.Length - 1];
		}
		return m_arRewardType[GoalIndex];
	}

	public int GetRewardID(int GoalIndex)
	{
		if (GoalIndex > m_arRewardID.Length - 1)
		{
			return m_arRewardID[m_arRewardID.Length - 1];
		}
		return m_arRewardID[GoalIndex];
	}

	/// <summary>
	/// Counts slots whose ID is non-zero: IDs {5, 0, 8, 0, 0} give 2.
	/// </summary>
	public int GetRewardCardCount()
	{
		int count = 0;
		for (int i = 0; i < m_arRewardID.Length; i++)
		{
			if (m_arRewardID[i] != 0)
			{
				count++;
			}
		}
		return count;
	}

	public byte GetRewardPlusType(int GoalIndex)
	{
		if (GoalIndex > m_arRewardPlusType.Length - 1)
		{
			return m_arRewardPlusType[m_arRewardPlusType.Length - 1];
		}
		return m_arRewardPlusType[GoalIndex];
	}

	public byte GetRewardIsNew(int GoalIndex)
	{
		// While TutorialManager.CreateInstance is true every slot reports 0, whatever was stored.
		if (TutorialManager.CreateInstance)
		{
			return 0;
		}
		if (GoalIndex > m_arRewardIsNew.Length - 1)
		{
			return m_arRewardIsNew[m_arRewardIsNew.Length - 1];
		}
		return m_arRewardIsNew[GoalIndex];
	}
}
