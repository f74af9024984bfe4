/*
 * Defines the XML-loaded character record and the Characters list that holds it. Scalar columns
 * map straight to XML attributes, while grouped columns are folded into collections: the element
 * attributes append to Ch_Elements, the expert positions fill the four-slot Positions array, the
 * evolution attributes append to Ch_Evolutions and the skill attributes fill Skill_IDs. String
 * columns are stored as Symbol objects, so an unset value reads back as the undefined text.
 * GetPositionBonus combines Positions with DBManager's position table to rate how well the
 * character fits a field position and index.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public static class eChPositionExt
{
	/// <summary>
	/// True only for SP, TR and CT; every other position gives false.
	/// </summary>
	public static bool IsManager( this eChPosition pos )
	{
		switch (pos)
		{
		case eChPosition.SP:
		case eChPosition.TR:
		case eChPosition.CT:
			return true;
		default:
			return false;
		}
	}
}

public class Character : IData<int>
{
    [XmlAttribute]
    public int                  Ch_ID { get; set; }                     // 캐릭터 아이디
    [XmlAttribute]
    public int                  Ch_Image_ID { get; set; }               // 캐릭터 이미지 아이디    
    [XmlAttribute]
    public int                  Ch_Sound_ID { get; set; }               // 캐릭터 사운드 아이디    
    [XmlAttribute]
    public int					Ch_Number { get; set; }           		// 캐릭터 카드번호
    [XmlAttribute]
    public string				Ch_Name_ID
    {
        // Reads through GetStrSafe, so before any assignment the name reads back as
        // Symbol.UndefinedStr.
        get { return SymbolExt.GetStrSafe(Ch_Name_ID_Symbol); } 
        // Each assignment replaces the Symbol, which caches the hash of the new text.
        set { Ch_Name_ID_Symbol = new Symbol(value); }
    }
    [XmlIgnore] public Symbol               Ch_Name_ID_Symbol   { get; private set; }    // 캐릭터 이름
    [XmlAttribute]
    public int                  Ch_Value { get; set; }                  // 캐릭터 가치    
    [XmlAttribute]
    public eChGender            Ch_Gender { get; set; }                 // 캐릭터 성별    
    [XmlAttribute]
    public eChElement           Ch_Element { get 
				                                { return (0 < Ch_Elements.Count) ? Ch_Elements[0] : eChElement.nothing; }
			                                    set 
                                                { if (eChElement.nothing != value)  Ch_Elements.Add(value); }
                                        }           // 캐릭터 속성   	

	/// <summary>
	/// Holds element values in assignment order; the five element properties read indexes 0 to 4.
	/// </summary>
	public List<eChElement>  Ch_Elements = new List<eChElement>();

    [XmlAttribute]
    public eChElement           Ch_Suelectric_Element1 { get 
			                                                { return (1 < Ch_Elements.Count) ? Ch_Elements[1] : eChElement.nothing; }
		                                                    set 
                                                            { if (eChElement.nothing != value)  Ch_Elements.Add(value); }
                                                    }           // 캐릭터 속성   	
    [XmlAttribute]
    public eChElement           Ch_Suelectric_Element2 { get 
			                                                { return (2 < Ch_Elements.Count) ? Ch_Elements[2] : eChElement.nothing; }
		                                                    set 
                                                            { if (eChElement.nothing != value)  Ch_Elements.Add(value); }
                                                    }           // 캐릭터 속성   	
    [XmlAttribute]
    public eChElement           Ch_Suelectric_Element3 { get 
			                                                { return (3 < Ch_Elements.Count) ? Ch_Elements[3] : eChElement.nothing; }
		                                                    set 
                                                            { if (eChElement.nothing != value)  Ch_Elements.Add(value); }
                                                    }           // 캐릭터 속성   	
    [XmlAttribute]
    public eChElement           Ch_Suelectric_Element4 { get 
			                                                { return (4 < Ch_Elements.Count) ? Ch_Elements[4] : eChElement.nothing; }
		                                                    set 
                                                            { if (eChElement.nothing != value)  Ch_Elements.Add(value); }
                                                    }           // 캐릭터 속성   	
	/// <summary>
	/// One slot per element beyond the first: 3 elements give 2, and an empty list gives 0 rather
	/// than -1.
	/// </summary>
	public int					SpiritStoneSlotCnt	{ get { return Math.Max(Ch_Elements.Count - 1, 0); } }
    [XmlAttribute]
    public eChPosition          Ch_Position { get; set; }               // 캐릭터 포지션    

	/// <summary>
	/// Four fixed slots behind Ch_PositionM and Ch_PositionS1 to S3. Unset slots keep the enum
	/// default, which GetPositionBonused treats as the end of the list.
	/// </summary>
	public eChExpertPosition[]	Positions = new eChExpertPosition[4];

    [XmlAttribute]
    public eChExpertPosition    Ch_PositionM { get { return Positions[0]; } set { Positions[0] = value; } }     			// 주포지션 타입    
    [XmlAttribute]
    public eChExpertPosition    Ch_PositionS1 { get { return Positions[1]; } set { Positions[1] = value; } }     			// 보조포지션 타입    
    [XmlAttribute]
    public eChExpertPosition    Ch_PositionS2 { get { return Positions[2]; } set { Positions[2] = value; } }     			// 보조포지션 타입    
    [XmlAttribute]
    public eChExpertPosition    Ch_PositionS3 { get { return Positions[3]; } set { Positions[3] = value; } }     			// 보조포지션 타입    
    [XmlAttribute]
    public eChType              Ch_Type { get; set; }                   // 캐릭터 타입
    [XmlAttribute]
    public int                  Ch_Team_ID { get; set; }                // 팀아이디
    /// <summary>
    /// Casts the stored integer to eChTeamID without checking that it names a defined member.
    /// </summary>
    public eChTeamID            Ch_Team_ID_Enum { get { return (eChTeamID)Ch_Team_ID; } }
    [XmlAttribute]
    public int                  Ch_Cost { get; set; }                   // 코스트
    [XmlAttribute]
    public int                  Ch_MinPOW { get; set; }                 // 최소 공격
    [XmlAttribute]
    public int                  Ch_MinTEC { get; set; }                 // 최소 정신
    [XmlAttribute]
    public int                  Ch_MinPHY { get; set; }                 // 최소 체력
    [XmlAttribute]
    public int                  Ch_MinSPD { get; set; }                 // 최소 순발력
    [XmlAttribute]
    public int                  Ch_MaxPOW { get; set; }                 // 최대 공격
    [XmlAttribute]
    public int                  Ch_MaxTEC { get; set; }                 // 최대 정신
    [XmlAttribute]
    public int                  Ch_MaxPHY { get; set; }                 // 최대 체력
    [XmlAttribute]
    public int                  Ch_MaxSPD { get; set; }                 // 최대 순발력   
    [XmlAttribute]
    public ushort               Ch_MaxLv { get; set; }           		// 최대레벨
    [XmlAttribute]
    public int                  Ch_ExpTable { get; set; }               // 경험치 테이블 아이디
    [XmlAttribute]
    public float                Ch_Growtype { get; set; }               // 성장 타입    
    [XmlAttribute]
    public int                  Ch_Base_Exp { get; set; }               // 기본 경험치
    [XmlAttribute]
    public int                  Ch_Base_Gp { get; set; }               // 기본 GP
    [XmlAttribute]
    public int                  Ch_Bonus_Rate { get; set; }             // 보너스 비율

	/// <summary>
	/// Evolution targets in assignment order. Ch_Evolution1 and Ch_Evolution2 append non-zero
	/// values, read indexes 0 and 1, and return 0 when a slot is absent.
	/// </summary>
	public List<int>			Ch_Evolutions = new List<int>();

    [XmlAttribute]
    public int                  Ch_Evolution1 { get 
			                                        { return (0 < Ch_Evolutions.Count) ? Ch_Evolutions[0] : 0; }
		                                            set 
                                                    { if (0 != value)  Ch_Evolutions.Add(value); }
                                            }             // 진화 단계 1    
    [XmlAttribute]
    public int                  Ch_Evolution2 { get 
			                                        { return (1 < Ch_Evolutions.Count) ? Ch_Evolutions[1] : 0; }
		                                            set 
                                                    { if (0 != value)  Ch_Evolutions.Add(value); }
                                            }             // 진화 단계 2    
    [XmlAttribute]
    public int                  Ch_7 { get; set; }             			// 7성 진화 캐릭터 여부
    [XmlAttribute]
    public int                  Ch_Legend { get; set; }             	// 레전드 여부

	public bool					IsMainCharacter			{ get { return 10101 == Ch_Number || 10201 == Ch_Number; } }
	public bool					IsBonusMedium			{ get { return 0 < Ch_Bonus_Rate; } }
	public bool					IsTradeMedium			{ get { return 13901 == Ch_ID || 23901 == Ch_ID; } }
	public bool					IsLimitBreakMedium		{ get { return 10901 == Ch_ID || 20901 == Ch_ID; } }
	public bool					IsEnchantable			{ get { return 1 < Ch_MaxLv; } }
	public bool					IsEvolutionable			{ get { return 0 != Ch_Evolution1; } }
	/// <summary>
	/// A character whose Ch_ID differs from its Ch_Number counts as evolved.
	/// </summary>
	public bool					IsEvolutioned			{ get { return Ch_ID != Ch_Number; } }
	public bool					IsEvolutionable7Star	{ get { return 1 == Ch_7; } }
	public bool					IsLegend				{ get { return 1 == Ch_Legend; } }

    [XmlAttribute]
    public int                  Skill_Ace_ID { get; set; }              // 특기     

	/// <summary>
	/// Backs the main skill at index 0 and the three talent skills at indexes 1 to 3.
	/// </summary>
	public int[]				Skill_IDs = new int[4];

    [XmlAttribute]
    public int                  Skill_Main_ID { get { return Skill_IDs[0]; } set { Skill_IDs[0] = value; } }             // 주력스킬
    [XmlAttribute]
    public int                  Skill_Talant_ID1 { get { return Skill_IDs[1]; } set { Skill_IDs[1] = value; } }          // 주특기1
    [XmlAttribute]
    public int                  Skill_Talant_ID2 { get { return Skill_IDs[2]; } set { Skill_IDs[2] = value; } }          // 주특기2
    [XmlAttribute]
    public int                  Skill_Talant_ID3 { get { return Skill_IDs[3]; } set { Skill_IDs[3] = value; } }          // 주특기3
    [XmlAttribute]
    public int                  Skill_Sub_ID { get; set; }              // 서브스킬
    [XmlAttribute]
    public int                  Skill_Backup_ID { get; set; }           // 백업
    [XmlAttribute]
    public string				Ch_Illust
	{ 
	        get { return SymbolExt.GetStrSafe(Ch_Illust_Symbol); } 
        set { Ch_Illust_Symbol = new Symbol(value); }
	}
	[XmlIgnore] public Symbol				Ch_Illust_Symbol	{ get; private set; }	// 캐릭터 아이콘
    [XmlAttribute]
    public string				Ch_Cv 
    { 
        get { return SymbolExt.GetStrSafe(Ch_Cv_Symbol); }      
        set { Ch_Cv_Symbol = new Symbol(value); }
    }
    [XmlIgnore] public Symbol               Ch_Cv_Symbol { get; private set; }  // 성우이름    
    [XmlAttribute]
    public string				Ch_Story 
    { 
        get { return SymbolExt.GetStrSafe(Ch_Story_Symbol); }      
        set { Ch_Story_Symbol = new Symbol(value); }
    }
    [XmlIgnore] public Symbol               Ch_Story_Symbol { get; private set; } // 캐릭터 설명
    [XmlAttribute]
    public int                  Ch_Season { get; set; }                // 시즌
    [XmlAttribute]
    public eChRotation          Ch_Rotation { get; set; }

    /// <summary>
    /// Ch_ID serves as the lookup key required by IData&lt;int&gt;.
    /// </summary>
    public int                  Key { get { return Ch_ID; } }

	/// <summary>
	/// Returns 2 when the matched expert position equals Ch_PositionM, 1 when it comes from a sub
	/// position, and 0 when none matches. Example: if only Positions[1] matches pos and idx, the
	/// result is 1.
	/// </summary>
	public int GetPositionBonus( eChPosition pos, int idx )
	{
		Position bonused = GetPositionBonused(pos, idx);
		if (null != bonused)
			return (Ch_PositionM == bonused.Key) ? 2 : 1;

		return 0;
	}

	public Position GetPositionBonused( eChPosition pos, int idx )
	{
		// Scans Positions in order and returns the first entry whose DBManager record has the same
		// positionH and positionW. The scan stops at the first default slot, so slots after a gap
		// are never checked.
		foreach (eChExpertPosition expertPos in Positions)
		{
			if (default(eChExpertPosition) == expertPos)
				break;

			Position position = DBManager.Instance.GetPosition(expertPos);
			if (position.positionH == pos && position.positionW == idx)
				return position;
		}

		return null;
	}
 }


public class Characters : IDataList<Character, int>
{
 
    /// <summary>
    /// Each Character child element of the XML root becomes one entry of DataList.
    /// </summary>
    [XmlElement("Character")]
    public List<Character> DataList { get; set; }        
}
