/*
 * Holds the player's spirit stones by handle in a process-wide singleton with a fixed cap of 100.
 * Until IsInit is set, the count comes from a separately assigned virtual count rather than the
 * dictionary. Clear empties the stones and returns to that mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritStoneInventory : Singleton<SpiritStoneInventory>
{
	private int m_VirtualSpiritStoneCnt;

	private Dictionary<long, SpiritStone> m_SpiritStones = new Dictionary<long, SpiritStone>();

	private SpiritStoneInventory()
	{
	}

	public bool IsInit
	{
		get;
		set;
	}

	public Dictionary<long, SpiritStone> SpiritStones
	{
		get
		{
			return m_SpiritStones;
		}
	}

	public int CurSpiritStoneCnt
	{
		get
		{
			return (!IsInit) ? m_VirtualSpiritStoneCnt : SpiritStones.Count;
		}
		set
		{
			m_VirtualSpiritStoneCnt = value;
		}
	}

	public int MaxSpiritStoneCnt
	{
		get
		{
			return 100;
		}
	}

	public string SpiritStoneCntStr
	{
		get
		{
			return string.Format("[ADFE00]{0}[-] / {1}", CurSpiritStoneCnt, MaxSpiritStoneCnt);
		}
	}

	public bool IsSpiritStoneCntOver
	{
		get
		{
			// Over means strictly above the cap: 100 fits, 101 is over.
			return CurSpiritStoneCnt > MaxSpiritStoneCnt;
		}
	}

	public void Clear()
	{
		SpiritStones.Clear();
		IsInit = false;
	}

	public SpiritStone GetSpiritStone(long handle)
	{
		SpiritStone value = null;
		return (!SpiritStones.TryGetValue(handle, out value)) ? null : value;
	}

	public void AddSpiritStone(SpiritStone stone)
	{
		// Dictionary.Add throws ArgumentException if the handle is already present.
		SpiritStones.Add(stone.Handle, stone);
	}

	public void RemoveSpiritStone(long handle)
	{
		// Removing a handle that is not present does nothing.
		SpiritStones.Remove(handle);
	}
}
