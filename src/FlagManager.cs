/*
 * Keeps named string flags in a dictionary and reads them as text, as presence or as integers.
 * Three fixed keys back the powerful-enemy, hero-entry and raid-level properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlagManager : Singleton<FlagManager>
{
	Dictionary<string, string> m_FlagValues = new Dictionary<string, string>();

	private FlagManager()
	{
	}

	public void SetFlag(string id, string val)
	{
		// Indexer assignment, so setting an id that already exists replaces its value instead of
		// throwing.
		m_FlagValues [id] = val;
	}

	public bool RemoveFlag(string id)
	{
		return m_FlagValues.Remove (id);
	}

	public void Clear()
	{
		m_FlagValues.Clear ();
	}

	public string GetFlag(string id)
	{
		string flagVal = null;
		if (m_FlagValues.TryGetValue (id, out flagVal))
			return flagVal;
		else
			return null;
	}

	public bool IsExistFlag(string id)
	{
		return m_FlagValues.ContainsKey (id);
	}

	public int GetIntFlagVal(string id, int defaultVal = 0)
	{
		string val = null;
		if (m_FlagValues.TryGetValue(id, out val))
		{
			// int.Parse throws if the stored text is not a whole number; only a missing id returns
			// defaultVal.
			return int.Parse(val);
		}
		else
		{
			return defaultVal;
		}
	}

	public bool IsAppearPowerfulEnemy
	{
		get { return IsExistFlag("_AS_OPEN"); }
	}

	/// <summary>
	/// Reads the same key as IsAppearPowerfulEnemy, parses its value as a number and returns 0 when
	/// the key is absent.
	/// </summary>
	public int PowerfulEnemyMatchID
	{
		get { return GetIntFlagVal("_AS_OPEN"); }
	}

	public void ClearPowerfulEnemy()
	{
		RemoveFlag ("_AS_OPEN");
		RemoveFlag ("_HERO_OPEN");
		RemoveFlag ("_RaidLevel");
	}

	public bool IsEntryHero
	{
		get { return IsExistFlag("_HERO_OPEN"); }
	}

	public int RaidLevel
	{
		get { return GetIntFlagVal("_RaidLevel"); }
	}
}
