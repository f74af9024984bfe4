/*
 * Central lookup for asset paths, sprite names, localized labels and colors used by the card and
 * mission UI. Most methods build a name from an enum's ToString or an integer id with a fixed
 * pattern, or map an enum or rarity to a constant through a switch. Unmatched values fall back to
 * null, an empty string or a default color. The constructor fills four enum-to-Symbol tables, and
 * the Get...Text methods resolve them through DBManager.GetText. A few methods act directly on
 * NGUI widgets: thumbnail atlas, sprite and rarity stars, team rank labels, and sprite scale.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class ResourceManager : Singleton<ResourceManager>
{
	// MineGrade_Sprite
	public const float c_fRankSSS = 6.1f;
	public const float c_fRankSS = 5.4f;
	public const float c_fRankS = 4.8f;
	public const float c_fRankA = 4.3f;
	public const float c_fRankB = 3.6f;
	public const float c_fRankC = 2.6f;
	/// <summary>
	/// Values below zero still yield D, because GetTeamRank starts from D and no branch matches
	/// them.
	/// </summary>
	public const float c_fRankD = 0f;
	
	// 기본 상수
	public const float THUMBNAIL_IMG_WIDTH = 104f;
	public const float THUMBNAIL_IMG_HEIGHT = 104f;
	public const float DEFAULT_SCREEN_WIDTH = 1138f;
	
	// Char Type 텍스트
	private Dictionary<eChType, Symbol> m_ChTypeTextDic = new Dictionary<eChType, Symbol>();

	// Char Element 텍스트
	private Dictionary<eChElement, Symbol> m_ChElementTextDic = new Dictionary<eChElement, Symbol>();
	
	// Char Position 텍스트
	private Dictionary<eChPosition, Symbol> m_ChPositionTextDic = new Dictionary<eChPosition, Symbol>();
	
	// Char Gender 텍스트
	private Dictionary<eChGender, Symbol> m_ChGenderTextDic = new Dictionary<eChGender, Symbol>();

	/// <summary>
	/// Each enum value is registered with its localization key here, and Dictionary.Add throws on a
	/// repeated key. The keys are not derived from enum names (fire maps to "ui_ch_reg_red"), so a
	/// new enum value needs its own line.
	/// </summary>
	private ResourceManager()
	{
		m_ChTypeTextDic.Add(eChType.ATK, new Symbol("ui_ch_type_atk"));
		m_ChTypeTextDic.Add(eChType.PHY, new Symbol("ui_ch_type_phy"));
		m_ChTypeTextDic.Add(eChType.BAL, new Symbol("ui_ch_type_bal"));
		m_ChTypeTextDic.Add(eChType.INT, new Symbol("ui_ch_type_int"));
		m_ChTypeTextDic.Add(eChType.SPD, new Symbol("ui_ch_type_spd"));
		m_ChTypeTextDic.Add(eChType.ABI, new Symbol("ui_ch_type_abi"));
		m_ChTypeTextDic.Add(eChType.SUP, new Symbol("ui_ch_type_sup"));

		m_ChElementTextDic.Add(eChElement.fire, new Symbol("ui_ch_reg_red"));
		m_ChElementTextDic.Add(eChElement.wind, new Symbol("ui_ch_reg_green"));
		m_ChElementTextDic.Add(eChElement.electric, new Symbol("ui_ch_reg_lightning"));
		m_ChElementTextDic.Add(eChElement.light, new Symbol("ui_ch_reg_shine"));
		m_ChElementTextDic.Add(eChElement.darkness, new Symbol("ui_ch_reg_darkness"));

		m_ChPositionTextDic.Add(eChPosition.FW, new Symbol("ui_ch_pos_fw"));
		m_ChPositionTextDic.Add(eChPosition.MF, new Symbol("ui_ch_pos_mf"));
		m_ChPositionTextDic.Add(eChPosition.DF, new Symbol("ui_ch_pos_df"));
		m_ChPositionTextDic.Add(eChPosition.GK, new Symbol("ui_ch_pos_gk"));
		m_ChPositionTextDic.Add(eChPosition.SP, new Symbol("ui_ch_pos_sp"));
		m_ChPositionTextDic.Add(eChPosition.TR, new Symbol("ui_ch_pos_tr"));
		m_ChPositionTextDic.Add(eChPosition.CT, new Symbol("ui_ch_pos_ct"));

		m_ChGenderTextDic.Add(eChGender.man, new Symbol("ui_ch_man"));
		m_ChGenderTextDic.Add(eChGender.woman, new Symbol("ui_ch_female"));
	}

	// 캐릭터 카드 이미지
	public Texture2D LoadCharCardImg(int id)
	{
		// Resource paths are relative to a Resources folder, so id 1203 loads "Cards/1203_CS". The
		// as-cast yields null when nothing loads or the asset is not a Texture2D.
		return Resources.Load(string.Format("Cards/{0}_CS", id)) as Texture2D;
	}
	
	// 캐릭터 카드 뒷면 이미지
	public Texture2D LoadCharCardBackImg(eChElement element, int rarity, bool isManager = false)
	{
		// Rarity 5 and above adds the "2" suffix, so a manager at rarity 5 gives
		// "Cards/Frame/back_manager2" and fire at rarity 3 gives "Cards/Frame/back_fire".
		StringBuilder path = new StringBuilder("Cards/Frame/");
		if (isManager)
		{
			path.Append("back_manager");

			if (rarity >= 5)
			{
				path.Append("2");
			}
		}
		else 
		{
			path.Append("back_");
			path.Append(element.ToString());

			if (rarity >= 5)
			{
				path.Append("2");
			}
		}
		
		return Resources.Load(path.ToString()) as Texture2D;
	}
	
	// 카드 뒷면 스프라이트 이름
	public string GetCardFrameBackSpriteName(eChElement element, int rarity, bool isManager = false)
	{
		// Unlike the loader above, the lower tier also gets a suffix, so a manager at rarity 6
		// gives "back_manager_Gold" and wind at rarity 2 gives "back_wind1".
		StringBuilder sb = new StringBuilder("back_");

		if (isManager)
		{
			sb.Append("manager");
			if (rarity >= 5)
			{
				sb.Append("_Gold");
			}
			else
			{
				sb.Append("_Silver");
			}
		}
		else
		{
			sb.Append(element.ToString());

			if (rarity >= 5)
			{
				sb.Append("2");
			}
			else
			{
				sb.Append("1");
			}
		}

		return sb.ToString();
	}

	// 캐릭터 카드 프레임 이미지
	public Texture2D LoadCharCardFrameImg(eChElement element, bool isManager = false)
	{
		// Rarity plays no part here; the result is "Cards/Frame/cap3_" followed by "manager" or
		// the element name, such as "cap3_light".
		StringBuilder path = new StringBuilder("Cards/Frame/cap3_");
		if (isManager)
		{
			path.Append("manager");
		}
		else 
		{
			path.Append(element.ToString());
		}
		
		return Resources.Load(path.ToString()) as Texture2D;
	}

	// 캐릭터 썸네일 이미지 Sprite 이름
	public string GetCharThumbnailImgSprName(int id)
	{
		// The id is the image id, so 1203 gives "1203_CI"; SetCharThumbnailImgSpr passes
		// Ch_Image_ID, not the character id.
		return id + "_CI";
	}

	// 썸네일 아틀라스 이름
	public string GetThumbnailAtlasName(int seasonNum)
	{
		// Atlases are split by season, so season 3 gives "ThumbnailSeason3".
		return "ThumbnailSeason" + seasonNum;
	}

	// 캐릭터 정보 표시용 썸네일 이미지 Sprite 할당
	public void SetCharThumbnailImgSpr(UISprite target, Character charInfo, bool bAttachRarityStars = true)
	{
		// With no character, the widget keeps its previous atlas, sprite and stars.
		if (charInfo == null) 
		{ 
			return; 
		}
		
		// 아틀라스 변경
		string atlasName = GetThumbnailAtlasName(charInfo.Ch_Season);

		// 아틀라스가 없거나 이름이 다르면 변경시스템 호출
		if (target.atlas == null || target.atlas.name != atlasName)
		{
			// 아틀라스 변경
			target.atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetThumbnailAtlas(charInfo.Ch_Season);
		}
		
		// 실제 이미지 변경
		target.spriteName = GetCharThumbnailImgSprName(charInfo.Ch_Image_ID);

		// 레어도 표시
		if ( bAttachRarityStars )
		{
			// The stars helper sits on the sprite's parent and is added on first use, so later
			// calls reuse the same component; the target must have a parent.
			Transform Parent = target.transform.parent;
			RarityStarsHelper StarsHelper = Parent.GetComponent<RarityStarsHelper>();
			if (StarsHelper == null)
			{
				StarsHelper = Parent.gameObject.AddComponent<RarityStarsHelper>();
			}

			StarsHelper.BackGroundObj = target.gameObject;
			StarsHelper.Value = charInfo.Ch_Value;
		}
	}
	
	// 캐릭터 타입 아이콘 Sprite 이름
	public string GetChTypeIconSprName(eChType type)
	{
		// The enum is cast to its number, so value 3 gives "CV_type03" while value 12 would give
		// "CV_type012".
		return "CV_type0" + (int)type;
	}
	
	// 캐릭터 성별 아이콘 Sprite 이름
	public string GetChGenderIconSprName(eChGender gender)
	{
		return "CV_gender0" + (int)gender;
	}
	
	// 캐릭터 속성-포지션 이미지 작은거 Sprite 이름
	public string GetChElementPositionSmallSprName(eChElement element, eChPosition position)
	{
		// For example, fire with FW gives "fire_FWs".
		return string.Format("{0}_{1}s", element.ToString(), position.ToString());
	}
	
	// 캐릭터 속성-포지션 이미지 Sprite 이름
	public string GetChElementPositionSprName(eChElement element, eChPosition position, bool isManager = false)
	{
		// For managers, the format uses only argument {1}, so SP gives "SP", while a player gives
		// "fire_FW".
		return string.Format( isManager ? "{1}": "{0}_{1}", element.ToString(), position.ToString());
	}
	
	// 팀에 의한 엠블럼 Sprite 이름
	public string GetChTeamEmblemSprName(eChTeamID teamID)
	{
		return string.Format("emblem_{0}", teamID.ToString());
	}
	
	// Char Type 텍스트
	public string GetChTypeText(eChType type)
	{
		// The indexer throws if the type was not registered in the constructor; the same holds for
		// the three methods below.
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChTypeTextDic[type]);
	}
	
	// Char Element 텍스트
	public string GetChElementText(eChElement element)
	{
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChElementTextDic[element]);
	}
	
	// Char Position 텍스트
	public string GetChPositionText(eChPosition position)
	{
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChPositionTextDic[position]);
	}
	
	// Char Gender 텍스트
	public string GetChGenderText(eChGender gender)
	{
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChGenderTextDic[gender]);
	}
	
	// Char 소속 팀 텍스트
	public string GetChTeamText(eChTeamID teamID)
	{
		// The key uses the team's numeric value rather than a table, so team value 11 reads
		// "ui_ch_affiliation_11".
		return SingletonBehaviour<DBManager>.Instance.GetText(string.Format ("ui_ch_affiliation_{0}",(int)teamID));
	}

	/// <summary>
	/// Rarities 1 to 7 each have a label; any other value returns null.
	/// </summary>
	public string GetRarityTxtSprName(int rarity)
	{
		string retSpriteName = null;
		switch (rarity)
		{
		case 1: retSpriteName = "type_common2"; break;
		case 2: retSpriteName = "type_uncommon2"; break;
		case 3: retSpriteName = "type_rare2"; break;
		case 4: retSpriteName = "type_superR2"; break;
		case 5: retSpriteName = "type_superUR2"; break;
		case 6: retSpriteName = "type_ultimaeR2"; break;
		case 7: retSpriteName = "type_legend2"; break;
		}

		return retSpriteName;
	}

	/// <summary>
	/// Only the manager positions SP, TR and CT have artwork; player positions return null.
	/// </summary>
	public string GetManagerBigIconSprName(eChPosition pos)
	{
		string retSpriteName = null;

		switch (pos)
		{
		case eChPosition.SP: retSpriteName = "Main1_cardBg_sponsor"; break;
		case eChPosition.TR: retSpriteName = "Main1_cardBg_trainer"; break;
		case eChPosition.CT: retSpriteName = "Main1_cardBg_scouter"; break;
		default: retSpriteName = null; break;
		}
		

		return retSpriteName;
	}

	/// <summary>
	/// Same mapping as above with the icon variant; other positions return null.
	/// </summary>
	public string GetManagerIconSprName(eChPosition pos)
	{
		string retSpriteName = null;

		switch (pos)
		{
		case eChPosition.SP: retSpriteName = "Main1_cardIcon_sponsor"; break;
		case eChPosition.TR: retSpriteName = "Main1_cardIcon_trainer"; break;
		case eChPosition.CT: retSpriteName = "Main1_cardIcon_scouter"; break;
		default: retSpriteName = null; break;
		}
		

		return retSpriteName;
	}


	public string GetFriendElementIconSprName(eChElement element)
	{
		return string.Format ("propertyCon_M_{0}", element.ToString ());
	}
	public string GetElementIconSprName(eChElement element)
	{
		return string.Format ("propertyCon_{0}", element.ToString ());
	}
	/// <summary>
	/// Gives the same names as GetManagerIconSprName but returns an empty string instead of null
	/// for other positions.
	/// </summary>
	public string GetManagerElementIconSprName(eChPosition position)
	{
		switch (position) 
		{
		case eChPosition.CT: return "Main1_cardIcon_scouter";
		case eChPosition.SP: return "Main1_cardIcon_sponsor";
		case eChPosition.TR: return "Main1_cardIcon_trainer";

		default : 
			return string.Empty;
		}
	}
	/// <summary>
	/// Returns 친선 경기에서 쓰는 우리팀 상대팀 표현 테두리의 Sprite 포지션
	/// </summary>
	public string GetFriendElementFrameSprName(eChElement element)
	{
		return string.Format ("cardM_frame_{0}", element.ToString ());
	}
	/// <summary>
	/// Returns 친선 경기에서 쓰는 우리팀 상대팀 표현 테두리의 Sprite 포지션
	/// </summary>
	public string GetManagerElementFrameSprName()
	{
		return "cardM_frame_nothing";
	}
	
	/// <summary>
	/// A null value, or any enum value other than FRIEND and HERO, gives an empty string.
	/// </summary>
	public string GetHelpCardTypeSprName(eHELPCARD? HelpCard)
	{
		if( HelpCard == null ) return string.Empty ;
		if( HelpCard != null )
		{
			switch( HelpCard )
			{
				case eHELPCARD.FRIEND :
					return string.Format ("txtimg_friend");
				case eHELPCARD.HERO :
					return string.Format ("txtimg_hero");
					
			}
		}
		return string.Empty ;
	}
	
	/// <summary>
	/// For example, 5.0 is at least 4.8 but below 5.4, so it returns "S".
	/// </summary>
	public string GetTeamRank( float fValue )
	{
		eTEAMRANK Rank = eTEAMRANK.D;
		
		if( fValue >= c_fRankSSS )
			Rank = eTEAMRANK.SSS;
		else if( fValue >= c_fRankSS )
			Rank = eTEAMRANK.SS;
		else if( fValue >= c_fRankS )
			Rank = eTEAMRANK.S;
		else if( fValue >= c_fRankA )
			Rank = eTEAMRANK.A;
		else if( fValue >= c_fRankB )
			Rank = eTEAMRANK.B;
		else if( fValue >= c_fRankC )
			Rank = eTEAMRANK.C;
		else if( fValue >= c_fRankD )
			Rank = eTEAMRANK.D;
		
		return Rank.ToString ();
	}
	
	/// <summary>
	/// The children "SprRank" and "Bg" must exist under the object, or Find returns null and
	/// GetComponent fails.
	/// </summary>
	public void SetTeamRankInfo( GameObject rankInfoObj, float fCardValue )
	{
		UISprite	SprRank	= rankInfoObj.transform.Find( "SprRank" ).GetComponent<UISprite>();
		UISprite	SprBack	= rankInfoObj.transform.Find( "Bg" ).GetComponent<UISprite>();
		
		SprRank.spriteName = "teamRank_label_" + GetTeamRank( fCardValue );
		// Resizes the widget to the newly named sprite's native size, so it must come after the
		// name change.
		SprRank.MakePixelPerfect();
		// The background changes only at the SSS threshold; every lower rank shares the blue
		// label.
		SprBack.spriteName = (fCardValue >= c_fRankSSS)? "teamRank_label" : "teamRank_label_blue";
	}

	/// <summary>
	/// Team ids come in pairs per decade (1–2, 11–12 … 41–42); any id not listed gives an empty
	/// string.
	/// </summary>
	public string GetTeamMarkName( int nTeamId )
	{
		switch( nTeamId )
		{
			case 1:		return "emblem_tiger";
			case 2:		return "emblem_champions";
			case 11:	return "emblem_metro";
			case 12:	return "emblem_minerva";
			case 21:	return "emblem_cartina";
			case 22:	return "emblem_nadir";
			case 31:	return "emblem_heavens";
			case 32:	return "emblem_yggdrasil";
			case 41:	return "emblem_krusen";
			case 42:	return "emblem_hellion";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Sprite 원본 사이즈로 변경
	/// </summary>
	public void SetSpriteOriginScale(UISprite SprImg)
	{
		// The x and y scale take the sprite's inner rect size and z is 1, so a 40×20 inner rect
		// gives (40, 20, 1). An unknown sprite name leaves the scale as it was.
		UIAtlas.Sprite sp = SprImg.atlas.GetSprite(SprImg.spriteName);
		if(sp != null)
			SprImg.transform.localScale = Vector3.right * sp.inner.width + Vector3.up * sp.inner.height + new Vector3(0.0f, 0.0f, 1.0f);

	}
	
	public UIFont GetElementNumFont(eChElement element)
	{
		// Loads from Resources by element name, for example "ElementFont/fireNumFont"; the result
		// is null if no UIFont is found.
		string path = string.Format("ElementFont/{0}NumFont", element.ToString());
		return Resources.Load(path, typeof(UIFont)) as UIFont;
	}
	
	public Color GetElementColor(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire:
				// Colors are written as 0–255 components divided by 255 to fit Unity's 0–1 range;
				// unknown elements fall back to white.
				return new Color(255f/255f, 106f/255f, 41f/255f);
			case eChElement.electric:
				return new Color(124f/255f, 201f/255f, 255f/255f);
			case eChElement.wind:
				return new Color(206f/255f, 243f/255f, 35f/255f);
			case eChElement.light:
				return new Color(255f/255f, 238f/255f, 95f/255f);
			case eChElement.darkness:
				return new Color(164f/255f, 124f/255f, 255f/255f);
			default:
				return Color.white;
		}
	}
	
	/// <summary>
	/// Reward types not listed get black.
	/// </summary>
	public Color GetRewardColor(eMissionRewardType RewardType)
	{
		switch(RewardType)
		{
			case eMissionRewardType.CARD:
				return new Color(255f/255f, 255f/255f, 255f/255f);
			case eMissionRewardType.EXP:
				return new Color(0f/255f, 0f/255f, 0f/255f);
			case eMissionRewardType.BP:
				return new Color(0f/255f, 0f/255f, 0f/255f);
			case eMissionRewardType.CRY:
				return new Color(255f/255f, 255f/255f, 255f/255f);
			case eMissionRewardType.FP:
				return new Color(185f/255f, 254f/255f, 0f/255f);
			case eMissionRewardType.GOLD:
				return new Color(217f/255f, 181f/255f, 41f/255f);
			case eMissionRewardType.GP:
				return new Color(128f/255f, 182f/255f, 252f/255f);
			case eMissionRewardType.CARDBOX:
				return new Color(254f/255f, 248f/255f, 107f/255f);
			case eMissionRewardType.ITEMBOX:
				return new Color(254f/255f, 248f/255f, 107f/255f);
			default:
				return new Color(0f/255f, 0f/255f, 0f/255f);
		}
	}
	
	/// <summary>
	/// Only the two box reward types get a colored outline; every other type gets black.
	/// </summary>
	public Color GetRewardOutLineColor(eMissionRewardType RewardType)
	{
		switch(RewardType)
		{
		case eMissionRewardType.CARDBOX:
			return new Color(138f/255f, 0f/255f, 227f/255f);
		case eMissionRewardType.ITEMBOX:
			return new Color(188f/255f, 13f/255f, 0f/255f);
		default:
			return new Color(0f/255f, 0f/255f, 0f/255f);
		}
	}
	
	public Color GetMissionBGColor(eMission type)
	{
		switch(type)
		{
		case eMission.CMISSION:
			return new Color(164f/255f, 249f/255f, 0f/255f);
		case eMission.SMISSION:
			return new Color(0f/255f, 216f/255f, 255f/255f);
		case eMission.SMISSION_SEASON:
			return new Color(255f/255f, 0f/255f, 0f/255f);
		default:
			return new Color(255f/255f, 255f/255f, 255f/255f);
		}
	}
	
	public Color GetMissionOutLineColor(eMission type)
	{
		switch(type)
		{
		case eMission.CMISSION:
			return new Color(82f/255f, 124f/255f, 0f/255f);
		case eMission.SMISSION:
			return new Color(111f/255f, 130f/255f, 255f/255f);
		case eMission.SMISSION_SEASON:
			return new Color(139f/255f, 0f/255f, 0f/255f);
		default:
			return new Color(255f/255f, 255f/255f, 255f/255f);
		}
	}
	
	/// <summary>
	/// Elements not listed give an empty string.
	/// </summary>
	public string GetGKElementIconName(eChElement element)
	{
		switch(element)
		{
			case eChElement.fire:
				return "cardFrame_goalKeeper_red";
			case eChElement.electric:
				return "cardFrame_goalKeeper_blue";
			case eChElement.wind:
				return "cardFrame_goalKeeper_green";
			case eChElement.light:
				return "cardFrame_goalKeeper_yellow";
			case eChElement.darkness:
				return "cardFrame_goalKeeper_violet";
			default:
				return string.Empty;
		}
	}
	
	public string GetCashSprName(int idx)
	{
		// The d2 format pads to two digits, so 3 gives "shop_crystal03" and 12 gives
		// "shop_crystal12".
		return string.Format("shop_crystal{0:d2}", idx);
	}
	
	public string GetGoldSprName(int idx)
	{
		return string.Format("shop_gold{0:d2}", idx);
	}
	
	public string GetBuffIconName(eSKEFFECT effectType)
	{
		// BattleSkillManager decides whether an effect counts as a buff; everything else shows the
		// debuff icon.
		return (BattleSkillManager.Instance.IsSkillEffectBuff (effectType)) ? "skillcon_buff" : "skillcon_debuff";
	}
	
	/// <summary>
	/// Rarities group into four box tiers (1–2, 3, 4, 5–8); other values give null.
	/// </summary>
	public string GetBoxBackSprName(int rarity)
	{
		string retSprName = null;
		switch(rarity)
		{
			case 1: case 2: retSprName = "gotchaBox_1"; break;
				case 3: retSprName = "gotchaBox_2"; break;
			case 4: retSprName = "gotchaBox_3"; break;
				case 5: case 6: case 7: case 8: retSprName = "gotchaBox_4"; break;
		}
		return retSprName;
	}
	
	/// <summary>
	/// outStep reports the same four tiers as GetBoxBackSprName. For rarities outside 1–8 it stays
	/// 0 and the name is null.
	/// </summary>
	public string GetGachaStopBallSprName(int rarity, out int outStep)
	{
		outStep = 0;
		string retSprName = null;
		switch(rarity)
		{
			case 1: case 2: 
				{
					outStep = 1;
					retSprName = "stopball_1"; 
					break;
				}
			case 3: 
				{
					outStep = 2;
					retSprName = "stopball_2"; 
					break;
				}
			case 4:
				{
					outStep = 3;
					retSprName = "stopball_3"; 
					break;
				}
			case 5: case 6: case 7: case 8: 
				{
					outStep = 4;
					retSprName = "stopball_4"; 
					break;
				}
		}
		return retSprName;
	}
	
	public string GetAppInviteMsg()
	{
		string temp = SingletonBehaviour<DBManager>.Instance.GetText("kakaotalk_message");
		// The localized text serves as a format string with the nickname as {0}; a placeholder
		// index above 0 in that text would make string.Format throw.
		string retVal = string.Format(temp, SingletonBehaviour<PlayerAssetManager>.Instance.NickName);
		return retVal;
	}
	
	public string GetCardImageCSName(Character CharacterInfo)
	{
		// The character must not be null; for example, image id 1203 gives "1203_CS".
		return CharacterInfo.Ch_Image_ID + "_CS";
	}
	
	public string GetCardImageCOName(Character CharacterInfo)
	{
		return CharacterInfo.Ch_Image_ID + "_CO";
	}
	
	public string GetLoadingTip(int idx)
	{
		// d4 pads to four digits, so index 7 reads "lt_tip_0007".
		return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("lt_tip_{0:d4}", idx));
	}

	public void AdjustPositionFriendListCardImg(Transform imgTr, Character charInfo)
	{
		Vector3 posAdj = imgTr.localPosition;
		// The offset is one eighth of the x scale. At scale 200, L moves the image to +25, R to
		// −25, and C or any other value centers it; only x changes.
		float adjValue = imgTr.localScale.x * 0.125f;

		switch (charInfo.Ch_Rotation)
		{
		case eChRotation.L: posAdj.x =  adjValue; break;
		case eChRotation.R: posAdj.x = -adjValue; break;
		case eChRotation.C: default: posAdj.x = 0; break;
		}

		imgTr.localPosition = posAdj;
	}

	public bool IsNight()
	{
		// Uses the device's local clock. Night covers hours 19–23 and 0–5 inclusive, so 5:59
		// counts as night and 6:00 as day.
		int now = System.DateTime.Now.Hour;
		if(now >=  19 || now <= 5)
		{
			return true;
		}
		return false;
	}

	public string GetHeroineFaceSprName(string defaultName = null)
	{
		// A given name is returned unchanged; only when none is given does the DefaultCard value
		// choose the face, 2 or anything else.
		string ret = defaultName;
		if(defaultName == null)
		{
			if(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard == 2)
			{
				ret = "mc10_illust_face1";
			}
			else
			{
				ret = "mc1_illust_face1";
			}
		}

		return ret;
	}

	public string GetCountryIconSprName(string countryCode)
	{
		// The country code is inserted exactly as given, without any change to its case.
		return string.Format ("flag_icon_{0}", countryCode);
	}
}
