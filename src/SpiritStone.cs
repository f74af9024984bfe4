/*
 * Tracks one owned spirit stone: its handle, its item data looked up by ID through DBManager, and
 * a total experience value. Level, progress and the next requirement are all derived from that
 * experience and the item's It_Need_Exp.
 */
using UnityEngine;

public class SpiritStone
{
	public long Handle
	{
		get;
		private set;
	}

	public Item ItemInfo
	{
		get;
		private set;
	}

	public int ID
	{
		get
		{
			return (ItemInfo == null) ? 0 : ItemInfo.Key;
		}
		set
		{
			// Setting ID replaces ItemInfo, and the getter reads the key back from it. An item
			// that cannot be found reads as ID 0.
			ItemInfo = SingletonBehaviour<DBManager>.Instance.GetItem(value);
		}
	}

	public int Exp
	{
		get;
		set;
	}

	public int ReqExp
	{
		get
		{
			if (IsMaxLv)
			{
				return 0;
			}
			// Total experience at which the next level starts. At Lv 3 with a need of 100 this is
			// 300, and 300 / 100 + 1 = 4.
			return Lv * ItemInfo.It_Need_Exp;
		}
	}

	public float CurExpRate
	{
		get
		{
			if (IsMaxLv)
			{
				return 1f;
			}
			// Progress within the current level. Exp 250 with a need of 100 gives 50 / 100 = 0.5.
			return (float)(Exp % ItemInfo.It_Need_Exp) / (float)ItemInfo.It_Need_Exp;
		}
	}

	public int Lv
	{
		get
		{
			if (ItemInfo == null)
			{
				return 0;
			}
			// With a need of 100, Exp 250 gives 250 / 100 + 1 = 3, and Exp 700 gives 8, which is
			// capped to 6.
			return Mathf.Min(MaxLv, Exp / ItemInfo.It_Need_Exp + 1);
		}
	}

	public string LvStr
	{
		get
		{
			int plusLv = Lv - 1;
			// Lv 1 gives an empty string, and Lv 3 gives "+2 ".
			return (plusLv <= 0) ? string.Empty : string.Format("+{0} ", plusLv);
		}
	}

	public int MaxLv
	{
		get
		{
			return 6;
		}
	}

	public bool IsMaxLv
	{
		get
		{
			return Lv >= MaxLv;
		}
	}

	public SpiritStone(long handle, int id, int exp = 0)
	{
		Handle = handle;
		SetData(id, exp);
	}

	public SpiritStone(SpiritStone stone)
		: this(stone.Handle, stone.ID, stone.Exp)
	{
	}

	public SpiritStone(BasicItem itemData)
		: this(itemData.sid, itemData.id, itemData.exp)
	{
	}

	public void SetData(BasicItem itemData)
	{
		SetData(itemData.id, itemData.exp);
	}

	public void SetData(int id, int exp)
	{
		ID = id;
		Exp = exp;
	}
}
