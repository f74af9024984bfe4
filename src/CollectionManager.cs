/*
 * Keeps collection states by id and, for a given character, finds the state byte recorded for it
 * in those collections.
 */
using System.Collections.Generic;

public class CollectionManager : Singleton<CollectionManager>
{
	private CollectionManager()
	{
	}
	
	private Dictionary<int,BasicCollection>	m_CollectionStates	= new Dictionary<int, BasicCollection>();
	
	public void				Clear()					{ m_CollectionStates.Clear(); }
	public void				AddInfo(BasicCollection info)	{ 
		// Dictionary.Add throws on a duplicate id, so each id can be added only once between Clear
		// calls.
		m_CollectionStates.Add(info.id, info); 
	}
	public BasicCollection	GetInfo(int id)		{ BasicCollection value = null; m_CollectionStates.TryGetValue(id, out value); return value; }
	

	/// <summary>
	/// Returns the card byte at the index of the first DBManager player entry whose N or E equals
	/// Ch_ID, and passes that entry out through outInfo. Each list ends at the first entry with
	/// Col_Player_N 0. With no match it returns 0, and outInfo holds Ch_ID with E 0. Dictionary
	/// order is unspecified, so if several entries match, which one wins is not fixed.
	/// </summary>
	public byte GetCollectionState(Character charInfo, out ColPlayerInfo outInfo)
	{
		outInfo = new ColPlayerInfo();
		outInfo.Col_Player_N = charInfo.Ch_ID;
		outInfo.Col_Player_E = 0;

		foreach(BasicCollection collection in m_CollectionStates.Values) {
			var collectionInfo = DBManager.Instance.GetCollection(collection.id);
			for(int i = 0; i < collectionInfo.ColPlayerInfoList.Length; i++) {
				var info = collectionInfo.ColPlayerInfoList[i];
				if (info.Col_Player_N == 0) break;

				if (info.Col_Player_N == charInfo.Ch_ID || info.Col_Player_E == charInfo.Ch_ID) {
					outInfo = info;
					return collection.card[i];
				}
			}
			
		}

		return 0;
	}

}
