/*
 * Keeps the player's owned cards in one dictionary keyed by card handle, with lookups by handle or
 * character ID, a deploy-priority ranking and capacity figures. Adding or removing a card writes
 * the whole collection to an XML file under the persistent data path, but only while the network
 * manager is not activated. InvenCard stat getters call HasCard here to decide whether the manager
 * bonus applies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class Inventory : Singleton<Inventory>
{
	private Inventory() { }
		
	//===================================================================================
	private Dictionary<long, InvenCard> m_Cards = new Dictionary<long, InvenCard>();
	public Dictionary<long, InvenCard> Cards { get { return m_Cards; } }

	public int CurCardCnt { get { return Cards.Count; } }
	public int MaxCardCnt { get { return SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven; } }
	/// <summary>
	/// Hard ceiling on inventory size; expansion counts as finished once MaxInven reaches it.
	/// </summary>
	public int AbsoluteMaxCardCnt { get { return 480; } }
	public bool IsExpansionEnd { get { return MaxCardCnt >= AbsoluteMaxCardCnt; } }
	/// <summary>
	/// Current count, then the maximum inside an NGUI color tag.
	/// </summary>
	public string CardCntStr { get { return string.Format("{0}[BFB6AB]/{1}[-]", CurCardCnt, MaxCardCnt); } }
	public bool IsCardCntOver { get { return CurCardCnt > MaxCardCnt; } }

	//===================================================================================
	public void Clear()
	{
		Cards.Clear();
	}

	public InvenCard GetCard(long handle)
	{
		InvenCard card = null;
		return Cards.TryGetValue(handle, out card) ? card : null;
	}
	public bool HasCard(long handle)
	{ return GetCard(handle) != null; }

	public InvenCard GetCardByID(int id, List<InvenCard> excludedList = null)
	{
		if (id != 0)
		{
			foreach (InvenCard card in Cards.Values)
			{
				if (id == card.ID)
				{
					if (excludedList == null || !excludedList.Contains(card))
					{
						return card;
					}
				}
			}
		}

		return null;
	}
	public List<InvenCard> GetCardsByID(int id, List<InvenCard> excludedList = null)
	{
		List<InvenCard> retList = new List<InvenCard>();

		if (id != 0)
		{
			foreach (InvenCard card in Cards.Values)
			{
				if (id == card.ID)
				{
					if (excludedList == null || !excludedList.Contains(card))
					{
						retList.Add(card);
					}
				}
			}
		}

		return retList;
	}
	public List<InvenCard> GetCardsByID(List<int> idList)
	{
		List<InvenCard> ret = new List<InvenCard>();

		foreach (int id in idList)
		{
			// Passing the cards chosen so far as the excluded list makes a repeated ID pick a
			// different card; when none is left, null is added, so the result has one entry per
			// requested ID, e.g. [5, 5] with one card of ID 5 gives [card, null].
			InvenCard card = GetCardByID(id, ret);
			ret.Add(card);
		}

		return ret;
	}

	public List<InvenCard> GetCardListSortedByDeployPriority()
	{
		List<InvenCard> cardList = new List<InvenCard>(m_Cards.Values);
		// Managers are left out of the deployment ranking.
		cardList.RemoveAll((card) => card.CharInfo.Ch_Position.IsManager());
		cardList.Sort(CompareDeployPriority);

		return cardList;
	}

	/// <summary>
	/// Orders by DeployPriority descending, then by Ch_Value descending; equal on both gives 0.
	/// </summary>
	private static int CompareDeployPriority(InvenCard a, InvenCard b)
	{
		float pointA = a.DeployPriority;
		float pointB = b.DeployPriority;

		if (pointA > pointB)
		{
			return -1;
		}
		else if (pointA < pointB)
		{
			return 1;
		}

		int valueA = a.CharInfo.Ch_Value;
		int valueB = b.CharInfo.Ch_Value;

		return valueA == valueB ? 0 : (valueA > valueB ? -1 : 1);
	}

	//===================================================================================
	public void AddCard(InvenCard card)
	{
		// Dictionary.Add throws when the handle is already present.
		Cards.Add(card.Handle, card);

		Save();
	}
	public void RemoveCard(long handle)
	{
		Cards.Remove(handle);

		Save();
	}
	public void ClearNew()
	{
		foreach (InvenCard card in Cards.Values)
		{
			card.IsNew = false;
		}
	}

	//===================================================================================
	public void Save()
	{
		// While the network manager is activated nothing is written locally.
		if (NetworkManager.Instance.IsActivated)
		{
			return;
		}

		string dirPath = Application.persistentDataPath + "/Save";
		if (!Directory.Exists(dirPath))
		{
			Directory.CreateDirectory(dirPath);
		}

		// Rewrites the whole file each time with every card in the dictionary.
		using (TextWriter w = new StreamWriter(dirPath + "/InvenCards.xml"))
		{
			InvenCards dataList = new InvenCards();
			dataList.DataList = new List<InvenCard>();
			foreach (KeyValuePair<long, InvenCard> pair in Cards)
			{
				dataList.DataList.Add(pair.Value);
			}

			XmlSerializer s = new XmlSerializer(typeof(InvenCards));
			s.Serialize(w, dataList);
		}
	}
}
