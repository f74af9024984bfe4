/*
 * Defines the ordered list of tutorial steps and a small set of wait identifiers. Each tutorial
 * step after NOTHING takes the previous value plus one, so declaration order alone fixes every
 * step's number. Inserting, removing or reordering a member renumbers every member after it,
 * including TT_MAX_STEP and the battle steps that follow it. Suffixes such as _1 and skipped
 * numbers in names carry no meaning in the values; only position does.
 */
using UnityEngine;

public enum eTutorialStep
{
	/// <summary>
	/// NOTHING is implicitly 0, which is also default(eTutorialStep), so an unset step field reads
	/// as NOTHING.
	/// </summary>
	NOTHING, //なにもない	

	/// <summary>
	/// The explicit 1 equals the implicit value, so the sequence stays gapless, for example
	/// STEP_TALK1 = 2 and STEP_TALK50 = 51. A member inserted above this line would also get 1 and
	/// share the value with STEP_CHARACTER_SEL.
	/// </summary>
	STEP_CHARACTER_SEL = 1,         //ガチャで選択

	STEP_TALK1,						//会話1
	STEP_TALK2,						//会話2
	STEP_TALK3,                     //会話3
    STEP_TALK4,						//会話4
    STEP_TALK5,						//会話5
    STEP_TALK6,						//会話6
    STEP_TALK7,						//会話7
    STEP_TALK8,						//会話8
    STEP_TALK9,						//会話9
    STEP_TALK10,                    //会話10
	
	STEP_TALK11,					//会話11
	STEP_TALK12,					//会話12
	STEP_TALK13,					//会話13
	STEP_TALK14,					//会話14
	STEP_TALK15,					//会話15
	STEP_TALK16,					//会話16
	STEP_TALK17,					//会話17
	STEP_TALK18,					//会話18
	STEP_TALK19,					//会話19
	STEP_TALK20,					//会話20

	STEP_TALK21,					//会話21
	STEP_TALK22,					//会話22
	STEP_TALK23,					//会話23
	STEP_TALK24,					//会話24
	STEP_TALK25,					//会話25
    STEP_TALK26,                    //会話26
    STEP_TALK27,					//会話27
	STEP_TALK28,					//会話28
	STEP_TALK29,					//会話29
	STEP_TALK30,					//会話30
    STEP_TALK31,                    //会話31
	
	STEP_TALK32,					//会話32
	STEP_TALK33,					//会話33
	STEP_TALK34,					//会話34
	STEP_TALK35,					//会話35
	STEP_TALK36,					//会話36
	STEP_TALK37,					//会話37
	STEP_TALK38,					//会話38
	STEP_TALK39,					//会話39
	STEP_TALK40,					//会話40
	STEP_TALK41,					//会話41

	STEP_TALK42,					//会話42
	STEP_TALK43,					//会話43
	STEP_TALK44,					//会話44
    STEP_TALK45,					//会話45
    STEP_TALK46,					//会話46
    STEP_TALK47,					//会話47
    STEP_TALK48,					//会話48
	STEP_TALK49,					//会話49
    STEP_TALK50,					//会話50

	/// <summary>
	/// Sub-steps are plain successors, not nested values: STEP_EVENTMATCH1 = 52 and
	/// STEP_EVENTMATCH1_1 = 53. Any parent and child link exists only in the names.
	/// </summary>
	STEP_EVENTMATCH1,				//合体を開始しよう
	STEP_EVENTMATCH1_1,				//合体を開始しよう

	STEP_EVENTMATCH2,				//李並びをタップ
	STEP_EVENTMATCH2_1,				//曲並びをタップ
	STEP_EVENTMATCH2_2,				//ロッド並びをタップ

	STEP_EVENTMATCH3,				//消す部分をタップ
	STEP_EVENTMATCH3_1,				//コインをスライドさせる

	STEP_EVENTMATCH4,				//横並びを消して武器を出現させる
	STEP_EVENTMATCH4_1,				//武器エフェクト
	STEP_EVENTMATCH4_2,				//キラキラエフェクト

	STEP_EVENTMATCH5,				//はみ出た部分を消す
	STEP_EVENTMATCH5_1,				//キラキラエフェクト
	STEP_EVENTMATCH5_2,				//分離画面
	STEP_EVENTMATCH5_3,				//分離エフェクト

	STEP_EVENTMATCH6,				//武器を取ろう
	STEP_EVENTMATCH6_1,				//キラキラエフェクト
	STEP_EVENTMATCH6_2,				//武器が落下11個しか落とさない
	STEP_EVENTMATCH6_3,				//それぞれがスロットに向かう
	STEP_EVENTMATCH6_4,				//武器が落下
	STEP_EVENTMATCH6_5,				//スロットに閉まわる
	STEP_EVENTMATCH6_6,				//スロットへエフェクト
	STEP_EVENTMATCH6_7,				//ダメージ1回
	STEP_EVENTMATCH6_8,				//キラキラエフェクト 12個くらい取る!!!

	STEP_EVENTMATCH7,				//おれ達がおすの?

	/// <summary>
	/// The 24 event-match members end at STEP_EVENTMATCH7 = 75, so this member is 76.
	/// </summary>
	STEP_TALK_2_1,						//Part 2, Chapter 1
	STEP_TALK_2_2,						
	STEP_TALK_2_3,						
	STEP_TALK_2_4,						
	STEP_TALK_2_5,						
	STEP_TALK_2_6,						
	STEP_TALK_2_7,						
	STEP_TALK_2_8,						
	STEP_TALK_2_9,						
	STEP_TALK_2_10,						
	STEP_TALK_2_11,						//Part 2, Chapter 2
	STEP_TALK_2_12,						
	STEP_TALK_2_13,						
	STEP_TALK_2_14,						
	STEP_TALK_2_15,						
	STEP_TALK_2_16,						
	STEP_TALK_2_17,						
	STEP_TALK_2_18,						
	STEP_TALK_2_19,						
	STEP_TALK_2_20,						
	STEP_TALK_2_21,						//Part 2, Chapter 3
	STEP_TALK_2_22,						
	STEP_TALK_2_23,						
	STEP_TALK_2_24,						
	STEP_TALK_2_25,						
	STEP_TALK_2_26,						
	/// <summary>
	/// There is no member named STEP_TALK_2_27, so this member is STEP_TALK_2_26 plus one. Likewise
	/// STEP_TALK_2_32 directly follows STEP_TALK_2_29.
	/// </summary>
	STEP_TALK_2_28,						
	STEP_TALK_2_29,						
	STEP_TALK_2_32,	

	STEP_TALK_2_33,						//Part 2, Chapter 4
	STEP_TALK_2_34,						
	STEP_TALK_2_35,						
	STEP_TALK_2_36,						
	STEP_TALK_2_37,						
	STEP_TALK_2_38,
	STEP_TALK_2_39,
	STEP_TALK_2_40,
	STEP_TALK_2_41,
	STEP_TALK_2_42,
	STEP_TALK_2_43,
	STEP_TALK_2_44,
	
	STEP_FORMAION1,						//Formaion 1
	STEP_FORMAION2,						
	STEP_FORMAION3,						
	STEP_FORMAION4,						
	STEP_FORMAION5,						
	STEP_FORMAION6,						
	STEP_FORMAION7,						
	STEP_FORMAION8,						
	STEP_FORMAION9,						
	STEP_FORMAION10,		
	STEP_FORMAION11,		
	STEP_FORMAION12,
	STEP_FORMAION13,
	STEP_FORMAION14,
	STEP_FORMAION15,
	
	STEP_MATCH1,						//Match
	STEP_MATCH2,						
	STEP_MATCH3,						
	STEP_MATCH4,						
	STEP_MATCH5,						
	STEP_MATCH6,						
	STEP_MATCH7,						
	STEP_MATCH8,						
	STEP_MATCH9,						
	STEP_MATCH10,						
	STEP_MATCH10_1,						
	STEP_MATCH11,						
	STEP_MATCH11_1,						
	STEP_MATCH11_2,						
	STEP_MATCH11_3,						
	STEP_MATCH11_4,						
	STEP_MATCH11_5,						
	STEP_MATCH11_6,						
	STEP_MATCH11_7,						
	STEP_MATCH11_8,						
	STEP_MATCH11_9,						
	STEP_MATCH11_10,						
	STEP_MATCH11_11,						
	STEP_MATCH11_12,						
	/// <summary>
	/// There is no member named STEP_MATCH11_13, so this value is STEP_MATCH11_12 plus one.
	/// </summary>
	STEP_MATCH11_14,						
	STEP_MATCH11_15,						
	STEP_MATCH12,						
	STEP_MATCH13,						
	STEP_MATCH14,						
	STEP_MATCH14_1,						
	STEP_MATCH15,						

	STEP_ENCHANT1,						//Enchant
	STEP_ENCHANT2,						
	STEP_ENCHANT3,						
	STEP_ENCHANT4,						
	STEP_ENCHANT5,						
	STEP_ENCHANT6,						
	STEP_ENCHANT7,						
	STEP_ENCHANT8,						
	STEP_ENCHANT9,						
	STEP_ENCHANT10,						
	STEP_ENCHANT11,						
	STEP_ENCHANT12,
	STEP_ENCHANT13,
	STEP_ENCHANT14,
	STEP_ENCHANT15,

	STEP_MATCH_3_1,							//Match
	STEP_MATCH_3_2,							
	STEP_MATCH_3_3,							
	STEP_MATCH_3_4,							
	STEP_MATCH_3_5,							
	STEP_MATCH_3_6,							
	STEP_MATCH_3_7,							
	STEP_MATCH_3_8,							
	STEP_MATCH_3_8_1,							
	STEP_MATCH_3_8_2,							
	STEP_MATCH_3_9,							
	STEP_MATCH_3_10,							
	STEP_MATCH_3_11,							
	STEP_MATCH_3_12,							
	STEP_MATCH_3_13,							
	STEP_MATCH_3_14,							
	STEP_MATCH_3_15,							
	STEP_MATCH_3_16,		
	STEP_MATCH_3_17,		
	STEP_MATCH_3_18,		
	STEP_MATCH_3_19,		

	STEP_ENDMATCH_3_1,							//2_4_28
	STEP_ENDMATCH_3_2,							//2_4_28
	STEP_ENDMATCH_3_3,							//2_4_28
	STEP_ENDMATCH_3_4,							//2_4_28
	STEP_ENDMATCH_3_5,							//2_4_28
	STEP_ENDMATCH_3_6,							//2_4_28
	STEP_ENDMATCH_3_7,							//2_4_28
	STEP_ENDMATCH_3_8,							//2_4_28

	/// <summary>
	/// No members named STEP_MANAGER2 or STEP_MANAGER3 exist, so STEP_MANAGER4 is STEP_MANAGER1
	/// plus one.
	/// </summary>
	STEP_MANAGER1,						//Manager
	STEP_MANAGER4,						
	STEP_MANAGER5,						
	STEP_MANAGER6,						
	STEP_MANAGER7,						
	STEP_MANAGER7_1,						
	STEP_MANAGER8,						
	STEP_MANAGER9,						
	STEP_MANAGER10,						
	STEP_MANAGER11,						
	STEP_MANAGER12,						
	STEP_MANAGER13,	

	STEP_MANAGER14,						
	STEP_MANAGER15,						
	STEP_MANAGER16,						
	STEP_MANAGER17,						
	STEP_MANAGER18,						
	STEP_MANAGER19,	
	STEP_MANAGER20,	
	STEP_MANAGER21,	

	STEP_MATCH_4_1,						//Match
	STEP_MATCH_4_2,						
	STEP_MATCH_4_3,						
	STEP_MATCH_4_4,						
	STEP_MATCH_4_5,						
	STEP_MATCH_4_6,						
	STEP_MATCH_4_6_1,						
	STEP_MATCH_4_7,						
	STEP_MATCH_4_8,						
	STEP_MATCH_4_9,						
	STEP_MATCH_4_10,						
	STEP_MATCH_4_11,						
	/// <summary>
	/// No member named STEP_MATCH_4_12 exists, so this member directly follows STEP_MATCH_4_11 in
	/// value.
	/// </summary>
	STEP_MATCH_4_13,						
	STEP_MATCH_4_14,					
	STEP_MATCH_4_15,						
	STEP_MATCH_4_16,						
	STEP_MATCH_4_17,						
	STEP_MATCH_4_18,						
	STEP_MATCH_4_18_1,						
	STEP_MATCH_4_18_2,						
	STEP_MATCH_4_19,						

	STEP_MISSION1,						//Mission
	STEP_MISSION2,						
	STEP_MISSION3,						
	STEP_MISSION4,						
	STEP_MISSION5,						
	STEP_MISSION6,						
	STEP_MISSION7,						
	STEP_MISSION8,						
	STEP_MISSION9,						
	STEP_MISSION10,						
	STEP_MISSION11,						
	STEP_MISSION12,						
	STEP_MISSION13,		
	STEP_MISSION14,		
	STEP_MISSION15,		
	STEP_MISSION16,		

	STEP_GACHA1,						//Gacha
	STEP_GACHA2,						
	STEP_GACHA3,						
	STEP_GACHA4,						
	STEP_GACHA5,						
	STEP_GACHA6,						
	STEP_GACHA7,						
	STEP_GACHA8,						
	STEP_GACHA8_1,	
	STEP_GACHA9,						
	STEP_GACHA10,

	/// <summary>
	/// These two are the last regular steps; STEP_END_TUTORIAL2 is the largest value below
	/// TT_MAX_STEP.
	/// </summary>
	STEP_END_TUTORIAL1,				//TUTORIAL-END
	STEP_END_TUTORIAL2,				//TUTORIAL-END

	/// <summary>
	/// Since NOTHING is 0 and there are no gaps, this sentinel equals the number of members
	/// declared before it. A test such as step &lt; TT_MAX_STEP is true for every regular step and
	/// false for each battle step below.
	/// </summary>
	TT_MAX_STEP,

	/// <summary>
	/// Steps of the battle tutorial that BattleAI and MenuMain check by range. This step list has
	/// none of them, so they sit after TT_MAX_STEP: they shift no stored step and get no state.
	/// </summary>
	StealStart_1,
	StealStart_11,
	/// <summary>
	/// The values keep rising in declaration order from TT_MAX_STEP + 1, so any range test between
	/// two of these members depends on this order. Adding a regular step above TT_MAX_STEP shifts
	/// all of them by one.
	/// </summary>
	BlockStart_1,
	BlockStart_4,
	Emergency_Shot_ready,
	Emergency_Shot_Start_8,
	STEP_CARD_RESULT_4,
	STEP_TAG_WAIT3,
	STEP_ATTACK_DEAD_WAIT,
	STEP_CRI_SUMTION2,
	STEP_WAVE4,
	/// <summary>
	/// As the last member, this holds the largest value in the enum.
	/// </summary>
	STEP_SUMM_POS_WAIT,
};

/// <summary>
/// Values follow declaration order: PURCHASE = 1, SELECT_BILLINGTARGET = 2, INIT_INAPPPURCHASE = 3.
/// </summary>
public enum eWaitID
{
	/// <summary>
	/// NONE is 0 and therefore also default(eWaitID), so a freshly created field reads as NONE.
	/// </summary>
	NONE = 0,
	PURCHASE,
	SELECT_BILLINGTARGET,
	INIT_INAPPPURCHASE,
};
