/*
 * Fills in one reward slot of a mission row. Each CRewardType subclass sits on its own reward
 * object, and MissionListItem.SetRewardInfo activates that object and calls SetReward with the
 * reward amount or id. The base caches its transform in Awake, and SetReward later uses it to find
 * named child labels or sprites. Most subclasses write the number into one label. The card
 * subclass looks up a character thumbnail, the item subclass builds a SpiritStone, and the two box
 * subclasses format a localized min/max text.
 */
using UnityEngine;

/// <summary>
/// 보상 타입 결정 
/// </summary>
public class CRewardType : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake and read by every subclass's SetReward, so SetReward must not run before
	/// Awake.
	/// </summary>
	protected Transform m_transform;

	void Awake()
	{
		m_transform = transform;
	}

	/// <summary>
	/// int 컨트롤 
	/// </summary>
	/// <param name="RewardRate">한개의 int 범위를 넘어가진 않음</param>
	public virtual void SetReward(int RewardRate )
	{
	}
}

public class CRewardTypeBP : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		// The prefab for this slot needs a child named LabelBP carrying a UILabel; the other label
		// subclasses follow the same pattern with their own child names.
		UILabel LabelBP = m_transform.Find("LabelBP").GetComponent<UILabel>();
		
		LabelBP.text = RewardRate.ToString();
	}
}

public class CRewardTypeExp : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		
		UILabel LabelExp = m_transform.Find("LabelExp").GetComponent<UILabel>();
		
		LabelExp.text = RewardRate.ToString();
	}
}

public class CRewardTypeGP : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelGP = m_transform.Find("LabelGP").GetComponent<UILabel>();
		
		LabelGP.text = RewardRate.ToString();
	}
}

public class CRewardTypeCard : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		// Here RewardRate is a character id, not an amount; the DB lookup result goes to the
		// ResourceManager thumbnail setter for the sprite on the Card child.
		Character cha = SingletonBehaviour<DBManager>.Instance.GetCharacter(RewardRate);
			
		UISprite uis = m_transform.Find("Card").GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr ( uis, cha , true ) ; 
	}
}

public class CRewardTypeItem : CRewardType
{
	public SpiritStoneBehaviour m_Stone;
	
	public override void SetReward(int RewardRate )
	{
		// RewardRate becomes the middle argument of a new SpiritStone whose other arguments are
		// zero, and assigning StoneInfo hands it to the m_Stone set in the Inspector.
		m_Stone.StoneInfo = new SpiritStone(( long )0 , RewardRate , ( int )0 );
	}
}

public class CRewardTypeStone : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelStone = m_transform.Find("LabelStone").GetComponent<UILabel>();
		LabelStone.text = RewardRate.ToString();
		
		UISprite uis = m_transform.Find("Stone").GetComponent<UISprite>();
	}
	
}

public class CRewardTypeTicket : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelTicket = m_transform.Find("LabelTicket").GetComponent<UILabel>();
		LabelTicket.text = RewardRate.ToString();
	}	
}

public class CRewardTypeFP : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelFP = m_transform.Find("LabelFP").GetComponent<UILabel>();
		LabelFP.text = RewardRate.ToString();
	}	
}

public class CRewardTypeGold : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelGold = m_transform.Find("LabelGold").GetComponent<UILabel>();
		LabelGold.text = RewardRate.ToString();
	}	
}

public class CRewardTypeLP : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelLP = m_transform.Find("LabelLP").GetComponent<UILabel>();
		LabelLP.text = RewardRate.ToString();
	}	
}

//뽑기박스
public class CRewardTypeCARDBOX : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelCARDBOX = m_transform.Find("Label").GetComponent<UILabel>();
		// RewardRate is a box id here; if no box is found, the label keeps whatever text it had
		// before.
		Box Box = SingletonBehaviour<DBManager>.Instance.GetBox(RewardRate);
		if (Box != null) {
			// The singular text is used only when min is nonzero and equals max: min 3, max 3
			// gives the singular key formatted with 3, while min 0, max 0 or min 1, max 5 fall to
			// the plural key with both numbers.
			if( Box.Box_Min != 0 && Box.Box_Min == Box.Box_Max  )
			{
				// Box_Gate equal to 1 picks the gate texts; any other value picks the player
				// texts.
				if (Box.Box_Gate == 1) { 
					string str = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_gate_singular"), Box.Box_Min);
					LabelCARDBOX.text = str;
				} else {
					string str = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_player_singular"), Box.Box_Min);
					LabelCARDBOX.text = str;
				}
			}
			else {
				if (Box.Box_Gate == 1) { 
					string str = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_gate_plural"), Box.Box_Min, Box.Box_Max);
					LabelCARDBOX.text = str;
				} else {
					string str = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_player_plural"), Box.Box_Min, Box.Box_Max);
					LabelCARDBOX.text = str;
				}				
			}
		}
	}	
}

public class CRewardTypeITEMBOX : CRewardType
{
	public override void SetReward(int RewardRate )
	{
		UILabel LabelCARDBOX = m_transform.Find("Label").GetComponent<UILabel>();
		// Follows the same singular/plural rule as the card box, using GetBoxItem with RewardRate
		// as the id and a single pair of spirit texts.
		Boxitem spirit = SingletonBehaviour<DBManager>.Instance.GetBoxItem(RewardRate );
		if (spirit != null) 
		{ 
			if( spirit.Box_Min != 0 && spirit.Box_Min == spirit.Box_Max  )
			{
				string text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_spirit_singular"), spirit.Box_Min );
				LabelCARDBOX.text = text;
			}
			else
			{
				string text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_spirit_plural"), spirit.Box_Min, spirit.Box_Max ); 
				LabelCARDBOX.text = text;
			}
		}
	}	
}
