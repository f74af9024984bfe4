/*
 * Fills one row of a mission list with a title, a description, an optional progress slider and a
 * reward. Three public entry points cover regular, chain and combined missions. Each calls a
 * matching SetTitleDescInfo overload and then SetRewardInfo, which shows the reward child picked
 * by reward type and hands it the rate. Child objects are found by name under the transform cached
 * in Awake, so Awake must run before any setter. IsCompleteCountMission decides whether a mission
 * may show a progress slider.
 */
using UnityEngine;
using System;
using SmartLocalization;

/// <summary>
/// 통합 미션 항목 자식 항목
/// </summary>
public class MissionListItem : MonoBehaviour
{
	/// <summary>
	/// Each prefix is joined with the mission type name and the result is lowercased before lookup,
	/// so type WIN reads the text keys mm_na_win and mm_sc_win.
	/// </summary>
	public const string c_strTypeTitle = "mm_na_";
	public const string c_strTypeDesc  = "mm_sc_";
	
	protected Transform m_transform;
	
	/// <summary>
	/// The Type child holds the reward objects Type0 to Type10 that SetRewardInfo switches between.
	/// </summary>
	protected Transform ParentType;
	
	// Use this for initialization
	protected virtual void Awake ()
	{
		// A subclass overriding Awake must call this one, or the cached transform and ParentType
		// stay null for every setter.
		m_transform = transform;
		
		ParentType = m_transform.Find("Type");
	}
	
	public virtual void ReceiveBtnClick(GameObject SendObject)
	{
		
	}
	
	/// <summary>
	/// 일반 미션 정보 셋팅
	/// </summary>
	/// <param name="Type">Type.</param>
	/// <param name="target">Target.</param>
	/// <param name="RewardType">Reward type.</param>
	/// <param name="RewardRate">Reward rate.</param>
	/// <param name="val">Value.</param>
	/// <param name="status">Status.</param>
	public void SetMissonInfo(eMissionType Type , int target ,eMissionRewardType RewardType , int RewardRate , int val = 0 , byte status = 0)
	{
		// Title and progress are set before the reward; val and status default to 0, so a caller
		// that omits them gets an empty progress bar when a slider is shown.
		SetTitleDescInfo(Type,target,val,status);
		
		SetRewardInfo(RewardType,RewardRate);
	}
	
	/// <summary>
	/// 연속 미션 정보 셋팅
	/// </summary>
	/// <param name="Type">Type.</param>
	/// <param name="target">Target.</param>
	/// <param name="RewardType">Reward type.</param>
	/// <param name="RewardRate">Reward rate.</param>
	/// <param name="val">Value.</param>
	/// <param name="missionid">Missionid.</param>
	/// <param name="index">Index.</param>
	/// <param name="status">Status.</param>
	public void SetSMissonInfo(eMissionType Type , int target ,eMissionRewardType RewardType , int RewardRate , int val , int missionid , int index , byte status)
	{
		// Passing missionid and index selects the chain overload, which builds its title key from
		// them instead of from the type.
		SetTitleDescInfo(Type,target,val,missionid,index, status);
		
		SetRewardInfo(RewardType,RewardRate);
	}
	
	/// <summary>
	/// 통합 미션 정보 셋팅
	/// </summary>
	/// <param name="Type">Type.</param>
	/// <param name="target">Target.</param>
	/// <param name="RewardType">Reward type.</param>
	/// <param name="RewardRate">Reward rate.</param>
	/// <param name="val">Value.</param>
	/// <param name="status">Status.</param>
	public void SetCMissionInfo(eCMISSION_TYPE Type , int target ,eMissionRewardType RewardType , int RewardRate , int val , byte status, Symbol titleSymbol = null)
	{
		// When titleSymbol is given, it replaces the type-derived title key.
		SetTitleDescInfo(Type,target,val,status, titleSymbol);
		
		SetRewardInfo(RewardType,RewardRate);
	}
	
	/// <summary>
	/// 보상 정보 설정
	/// </summary>
 	private void SetRewardInfo(eMissionRewardType RewardType , int RewardRate)
	{
		// The reward type's integer value picks the child, so a type whose value is 3 selects
		// Type3.
		Transform RewardObject = ParentType.Find( string.Format("Type{0}",(int)RewardType));
		
		// If no matching child exists, nothing is shown or hidden, and whatever reward object was
		// active before stays visible.
		if( RewardObject != null )
		{
			RewardObject.gameObject.SetActive(true);
			
			// The found object must carry a CRewardType subclass, whose SetReward fills the slot
			// with the rate.
			RewardObject.GetComponent<CRewardType>().SetReward( RewardRate );

			// Hides every other child from Type0 through Type10, so a reused row never shows two
			// rewards; children numbered above 10 are not touched.
			for (int i = 0; i < 11; i++) 
			{ 
				Transform tr = ParentType.Find( string.Format("Type{0}",i));

				if (tr != null) 
				{ 
					if( RewardObject != tr) 
					{ 
						tr.gameObject.SetActive(false);	
					}
				} 
			}
		}
	}

	/// <summary>
	/// 미션 타이틀, 설명, 수치 정보 설정 
	/// </summary>
	/// <param name="Type">Type.</param>
	/// <param name="target">Target.</param>
	/// <param name="val">Value.</param>
	/// <param name="status">Status.</param>
	protected void SetTitleDescInfo(eMissionType Type , int target , int val ,byte status)
	{
		string strTitle = c_strTypeTitle + Type.ToString();
		string strDesc = c_strTypeDesc + Type.ToString();
		
		Transform SliderValue = m_transform.Find("SliderValue");
		
		UILabel LabelTitle = m_transform.Find("LabelTitle").GetComponent<UILabel>();
		
		// Only counted missions with a target above 1 get a slider, which also keeps the division
		// below from using a zero target.
		if ( IsCompleteCountMission(Type) == true && target > 1 ) 
		{
			LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle.ToLower());
			
			SliderValue.gameObject.SetActive(true);
			
			// Progress is capped at target, and status 1 or 2 forces it full: val 7 with target 5
			// shows 5/5 and slider 1.0, while val 2 with target 5 and status 0 shows 2/5 and 0.4.
			if(val > target)
				val = target;

			if( status == 1 || status == 2 ) 
			{ 
				val = target; 
			}

			UISlider valueSlider = m_transform.Find("SliderValue").GetComponent<UISlider>();
			valueSlider.sliderValue = (float)( val ) / (float)target;
			
			UILabel sliderlabel = valueSlider.transform.Find("Label").GetComponent<UILabel>();
			// The count before the slash is wrapped in an NGUI color tag, and [-] ends that color
			// before the target.
			sliderlabel.text = string.Format("[d4fe1e]{0}/[-]{1}",val , target);
		}
		else
		{
			// Without a slider only the title is shown; the description below is still formatted
			// with the target.
			LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle.ToLower());
			
			SliderValue.gameObject.SetActive(false);

		}
		
		UILabel LabelDesc = m_transform.Find("LabelDesc").GetComponent<UILabel>();
		// The description text receives target as its {0} argument.
		LabelDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(strDesc.ToLower())  , target);
	}
	
	/// <summary>
	/// 연속 미션 타이틀, 설명, 수치 정보 설정 
	/// </summary>
	/// <param name="Type">Type.</param>
	/// <param name="target">Target.</param>
	/// <param name="val">Value.</param>
	/// <param name="missionid">Missionid.</param>
	/// <param name="index">Index.</param>
	/// <param name="status">Status.</param>
	protected void SetTitleDescInfo(eMissionType Type , int target , int val ,int missionid , int index ,byte status)
	{
		// Chain titles come from the mission id and the 1-based step: missionid 12 with index 0
		// gives ma_tt_1201. The description still uses the type key.
		string strTitle = string.Format("ma_tt_{0}",missionid*100 + (index+1));
		string strDesc = c_strTypeDesc + Type.ToString();
		
		Transform SliderValue = m_transform.Find("SliderValue");
		
		UILabel LabelTitle = m_transform.Find("LabelTitle").GetComponent<UILabel>();
		
		// Applies the same slider and clamping rules as the regular overload.
		if ( IsCompleteCountMission(Type) == true && target > 1 )
		{
			LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
			
			SliderValue.gameObject.SetActive(true);
			
			if(val > target)
				val = target;

			if( status == 1 || status == 2 ) 
			{ 
				val = target; 
			}
			
			UISlider valueSlider = m_transform.Find("SliderValue").GetComponent<UISlider>();
			valueSlider.sliderValue = (float)( val ) / (float)target;
			
			UILabel sliderlabel = valueSlider.transform.Find("Label").GetComponent<UILabel>();
			sliderlabel.text = string.Format("[d4fe1e]{0}/[-]{1}",val , target);
		}
		else
		{
			LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
			
			SliderValue.gameObject.SetActive(false);
			
		}
		
		UILabel LabelDesc = m_transform.Find("LabelDesc").GetComponent<UILabel>();
		LabelDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(strDesc.ToLower())  , target);
	}
	

	/// <summary>
	/// 통합 미션 타이틀, 설명, 수치 정보 설정 
	/// </summary>
	/// <param name="Type">Type.</param>
	/// <param name="target">Target.</param>
	/// <param name="val">Value.</param>
	/// <param name="status">Status.</param>
	protected void SetTitleDescInfo(eCMISSION_TYPE Type , int target , int val ,byte status, Symbol titleSymbol = null)
	{
		string strTitle = c_strTypeTitle + Type.ToString();
		string strDesc = c_strTypeDesc + Type.ToString();
		
		Transform SliderValue = m_transform.Find("SliderValue");
		
		UILabel LabelTitle = m_transform.Find("LabelTitle").GetComponent<UILabel>();
		
		if ( IsCompleteCountMission(Type) == true && target > 1 ) 
		{
			// A non-null titleSymbol is looked up through the Symbol overload of GetText and
			// overrides the type-built key in both branches.
			if (titleSymbol != null) {
				LabelTitle.text = SingletonBehaviour<DBManager> .Instance.GetText (titleSymbol);
			} else {
				LabelTitle.text = SingletonBehaviour<DBManager> .Instance.GetText (strTitle.ToLower());
			}
			
			SliderValue.gameObject.SetActive(true);
			
			if(val > target)
				val = target;

			if( status == 1 || status == 2 ) 
			{ 
				val = target; 
			}

			UISlider valueSlider = m_transform.Find("SliderValue").GetComponent<UISlider>();
			valueSlider.sliderValue = (float)( val ) / (float)target;
			
			UILabel sliderlabel = valueSlider.transform.Find("Label").GetComponent<UILabel>();
			sliderlabel.text = string.Format("[d4fe1e]{0}/[-]{1}",val , target);
		}
		else
		{
			if (titleSymbol != null) {
				LabelTitle.text = SingletonBehaviour<DBManager> .Instance.GetText (titleSymbol);
			} else {
				LabelTitle.text = SingletonBehaviour<DBManager> .Instance.GetText (strTitle.ToLower());
			}
			SliderValue.gameObject.SetActive(false);

		}
		
		UILabel LabelDesc = m_transform.Find("LabelDesc").GetComponent<UILabel>();
		LabelDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(strDesc.ToLower())  , target);
	}
	
	/// <summary>
	/// 횟수 체크 여부 
	/// </summary>
	/// <returns><c>true</c>, if complete count mission was ised, <c>false</c> otherwise.</returns>
	/// <param name="Type">Type.</param>
	public bool IsCompleteCountMission(eMissionType Type)
	{
		// Types listed here count toward a target and may show a progress slider; any other type
		// shows only its title and description.
		switch (Type) 
		{
		case eMissionType.GOAL2:
			case eMissionType.WIN:
			case eMissionType.WIN2:
			case eMissionType.GETGP:
			case eMissionType.GCHF:
			case eMissionType.GCHS:
			case eMissionType.GCHF2:
			case eMissionType.GCHS3:
			case eMissionType.GCHF3:
			case eMissionType.GCHS4:
			case eMissionType.GCHF4:
			case eMissionType.GCHS5:
			case eMissionType.ENCCO:
			case eMissionType.GETGD:
			case eMissionType.MATHF:
			case eMissionType.SCOUT:
			case eMissionType.MATMC:
			case eMissionType.MATSC:
			case eMissionType.EVLCO:
			case eMissionType.COLCC:
			case eMissionType.COLGP:
			case eMissionType.ACTF:
			case eMissionType.GETR3:
			case eMissionType.SPEED:
			case eMissionType.MSKU:
			case eMissionType.GETFP:
			case eMissionType.PVPWIN:
			case eMissionType.PVPTWIN:
			case eMissionType.PVPGD:
			case eMissionType.ITENC:
			case eMissionType.ITSEL:
			case eMissionType.ITGET:
			case eMissionType.ITGETF:
			case eMissionType.ITEVOL:
			return true;
		default:
			return false;
		}
	}
	/// <summary>
	/// 횟수 체크 여부 
	/// </summary>
	/// <returns><c>true</c>, if complete count mission was ised, <c>false</c> otherwise.</returns>
	/// <param name="Type">Type.</param>
	public bool IsCompleteCountMission(eCMISSION_TYPE Type)
	{
		// Holds the same list for the combined mission enum, using CWIN and CGOAL2 where the
		// regular list has WIN and GOAL2, with no entry matching WIN2.
		switch (Type) 
		{
		case eCMISSION_TYPE.CWIN:
			case eCMISSION_TYPE.CGOAL2:
			case eCMISSION_TYPE.GETGP:
			case eCMISSION_TYPE.GCHF:
			case eCMISSION_TYPE.GCHS:
			case eCMISSION_TYPE.GCHF2:
			case eCMISSION_TYPE.GCHS3:
			case eCMISSION_TYPE.GCHF3:
			case eCMISSION_TYPE.GCHS4:
			case eCMISSION_TYPE.GCHF4:
			case eCMISSION_TYPE.GCHS5:
			case eCMISSION_TYPE.ENCCO:
			case eCMISSION_TYPE.GETGD:
			case eCMISSION_TYPE.MATHF:
			case eCMISSION_TYPE.SCOUT:
			case eCMISSION_TYPE.MATMC:
			case eCMISSION_TYPE.MATSC:
			case eCMISSION_TYPE.EVLCO:
			case eCMISSION_TYPE.COLCC:
			case eCMISSION_TYPE.COLGP:
			case eCMISSION_TYPE.ACTF:
			case eCMISSION_TYPE.GETR3:
			case eCMISSION_TYPE.SPEED:
			case eCMISSION_TYPE.MSKU:
			case eCMISSION_TYPE.GETFP:
			case eCMISSION_TYPE.PVPWIN:
			case eCMISSION_TYPE.PVPTWIN:
			case eCMISSION_TYPE.PVPGD:
			case eCMISSION_TYPE.ITENC:
			case eCMISSION_TYPE.ITSEL:
			case eCMISSION_TYPE.ITGET:
			case eCMISSION_TYPE.ITGETF:
			case eCMISSION_TYPE.ITEVOL:
			return true;
		default:
			return false;
		}
	}
}
